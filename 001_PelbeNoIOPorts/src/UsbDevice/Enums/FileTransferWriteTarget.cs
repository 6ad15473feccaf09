/*
 * Flash destinations for a file-transfer write; zero is Invalid, so a default value names no
 * target.
 */
namespace PelbeNo.IO.Ports.UsbDevice.Enums
{
    public enum FileTransferWriteTarget
    {
        Invalid = 0,
        Core_Bootloader = 1,
        Core_Application = 2,
        Core_External_Flash = 3,
        Graphics_Bootloader = 4,
        Graphics_Application = 5,
        Graphics_External_Flash = 6,
        CAN_Modem = 7,
        LAST_LOCATION = 8
    }
}
