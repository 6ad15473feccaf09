/*
 * Byte codes for the kind of a firmware image; 0 marks an invalid image.
 */
namespace PelbeNo.IO.Ports.Zigbee.Hail.Enums
{
    public enum Firmware_Image_Type : byte
    {
        Invalid = 0,
        Bootloader = 1,
        Application = 2,
    }
}
