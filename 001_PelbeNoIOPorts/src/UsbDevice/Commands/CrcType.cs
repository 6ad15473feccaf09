/*
 * Picks a 16- or 32-bit CRC; Crc16 is zero, the default.
 */
namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    public enum CrcType
    {
        Crc16,

        Crc32
    }
}
