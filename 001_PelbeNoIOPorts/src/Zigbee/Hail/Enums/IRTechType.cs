/*
 * Int codes for two IR technology kinds, numbered 0 and 1.
 */
namespace PelbeNo.IO.Ports.Zigbee.Hail.Enums
{
    public enum IRTechType : int
    {
        GenOne10Bit = 0,
        GenTwo32Bit = 1
    }
}
