/*
 * Builds the FileTransferRequestHash binary command using Crc16, with the base's final flag set to
 * true. Its payload has the same layout as the initiate command: starting address bytes, then
 * length bytes.
 */
using System.Collections.Generic;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    public class ServerFileTransferRequestHash : BinaryCommand
    {
        private readonly int _startingAddress;
        private readonly int _length;

        public ServerFileTransferRequestHash(ISerialPortCommunicator communicator, int startingAddress, int length)
            : base(BinaryCommandType.FileTransferRequestHash, communicator, CrcType.Crc16, true)
        {
            _startingAddress = startingAddress;
            _length = length;
        }

        protected override byte[] GetPacketData()
        {
            var result = new List<byte>();
            // The address must come first and the length second, because that order is the payload
            // layout.
            result.AddRange(_startingAddress.GetBytes());
            result.AddRange(_length.GetBytes());
            return result.ToArray();
        }
    }
}
