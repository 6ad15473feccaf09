/*
 * Binary command of type ExitBinaryMode with an empty payload and CRC32 framing. Because it sends
 * no flags byte, its frame carries a zero length field and the type.
 */
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    public class ServerHeroBlastExitBinaryMode : BinaryCommand
    {
        public ServerHeroBlastExitBinaryMode(ISerialPortCommunicator communicator) : base(BinaryCommandType.ExitBinaryMode, communicator, CrcType.Crc32, false)
        {
        }

        protected override byte[] GetPacketData()
        {
            return new byte[] {};
        }
    }
}
