/*
 * Byte codes 1 and 4; 0 and the values between them are unnamed.
 */
namespace PelbeNo.IO.Ports.Zigbee.Hail.Enums
{
    public enum StressXMode : byte
    {
        Vibrate = 1,
        Shock = 4
    }
}
