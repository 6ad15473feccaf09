/*
 * Binary Request packet using Crc16 whose payload names another binary command type. That type is
 * cast to ushort before it becomes bytes.
 */
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    public class ServerRequestBinaryPacket : BinaryCommand
    {
        private readonly BinaryCommandType _binaryCommandType;

        public ServerRequestBinaryPacket(ISerialPortCommunicator communicator, BinaryCommandType binaryCommandType)
            : base(BinaryCommandType.Request, communicator, CrcType.Crc16, true)
        {
            _binaryCommandType = binaryCommandType;
        }

        protected override byte[] GetPacketData()
        {
            return ((ushort)_binaryCommandType).GetBytes();
        }
    }
}
