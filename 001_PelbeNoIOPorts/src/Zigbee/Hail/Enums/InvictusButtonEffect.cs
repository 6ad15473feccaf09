/*
 * Byte codes 0 to 5 for what a button does; 0 (Nothing) assigns no effect.
 */
namespace PelbeNo.IO.Ports.Zigbee.Hail.Enums
{
    public enum InvictusButtonEffect : byte
    {
        Nothing = 0,
        AimingLaserToggle = 1,
        FlashlightToggle = 2,
        ClassBasedEffect = 3,
        ActivateShield = 4,
        TwoHandMode = 5
    }
}
