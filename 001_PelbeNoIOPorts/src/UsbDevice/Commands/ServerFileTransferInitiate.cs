/*
 * Builds the FileTransferInitiate binary command using Crc16, with the base's final flag set to
 * true. The payload is the bytes of the starting address followed by the bytes of the length.
 */
using System.Collections.Generic;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    public class ServerFileTransferInitiate : BinaryCommand
    {
        private readonly int _startingAddress;
        private readonly int _length;

        public ServerFileTransferInitiate(ISerialPortCommunicator communicator, int startingAddress, int length)
            : base(BinaryCommandType.FileTransferInitiate, communicator, CrcType.Crc16, true)
        {
            _startingAddress = startingAddress;
            _length = length;
        }

        protected override byte[] GetPacketData()
        {
            var result = new List<byte>();
            // The order of these two appends is the payload layout, so swapping them swaps address
            // and length on the wire.
            result.AddRange(_startingAddress.GetBytes());
            result.AddRange(_length.GetBytes());
            return result.ToArray();
        }
    }
}
