/*
 * The nine file-transfer codes, 0x001F to 0x0027, held as int while BinaryCommandType's same-named
 * members are 16-bit; each value fits both.
 */
namespace PelbeNo.IO.Ports.UsbDevice.Enums
{
    //This is the same as BinaryCommandType
    public enum UsbDeviceBinaryMessageType
    {
        FileTransferInfo = 0x001F,

        FileTransferInitiate = 0x0020,

        FileTransferMessage = 0x0021,

        FileTransferMissed = 0x0022,

        FileTransferRequestHash = 0x0023,

        FileTransferHashResponse = 0x0024,

        FileTransferWriteRequest = 0x0025,

        FileTransferWriteStatus = 0x0026,

        FileTransferExitBinaryMode = 0x0027
    }
}
