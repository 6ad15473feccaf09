/*
 * Binary command of type FileTransferExitBinaryMode using Crc16, with the base's final flag set to
 * true. It adds no payload bytes.
 */
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    public class ServerFileTransferExitBinaryCommand : BinaryCommand
    {
        public ServerFileTransferExitBinaryCommand(ISerialPortCommunicator communicator)
            : base(BinaryCommandType.FileTransferExitBinaryMode, communicator, CrcType.Crc16, true)
        {
        }
        protected override byte[] GetPacketData()
        {
            return new byte[0];
        }
    }
}
