/*
 * Binary-mode command codes held as 16-bit values: exit, graphic and audio writes, a request, and
 * file-transfer steps.
 */
namespace PelbeNo.IO.Ports.UsbDevice.Enums
{
    //This should be the same as UsbDeviceBinaryMessageType
    public enum BinaryCommandType : short
    {
        ExitBinaryMode = 0x0001,

        WriteGraphicData = 0x0002,

        WriteAudioData = 0x0003,

        Request = 0x0018,

        /// <summary>
        /// From here to 0x0027 the numbers match UsbDeviceBinaryMessageType member for member.
        /// </summary>
        FileTransferInfo = 0x001F,

        FileTransferInitiate = 0x0020,

        FileTransferMessage = 0x0021,

        FileTransferMissed = 0x0022,

        FileTransferRequestHash = 0x0023,

        FileTransferHashResponse = 0x0024,

        FileTransferWriteRequest = 0x0025,

        FileTransferWriteStatus = 0x0026,

        FileTransferExitBinaryMode = 0x0027,
    }
}
