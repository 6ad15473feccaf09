/*
 * Byte codes for damage kinds. Codes 0 to 7 cover ammo, damage amounts, revive-kill and stun, and
 * the role kinds continue from 8 to 12 without gaps.
 */
namespace PelbeNo.IO.Ports.Zigbee.Hail.Enums
{
    public enum DamageTypeV3 : byte
    {
        Ammo        = 0,
        Ammo5       = 1,
        Damage1     = 2,
        Damage5     = 3,
        Damage10    = 4,
        Damage25    = 5,
        ReviveKill  = 6,
        Stun        = 7,

        // The Battle Quest roles' damage kinds.
        Light       = 8,
        Medic       = 9,
        Commando    = 10,
        Heavy       = 11,
        Titan       = 12
    }
}
