/*
 * Builds one FileTransferMessage binary packet using Crc16: the current file address as bytes,
 * then the given file chunk.
 */
using System.Collections.Generic;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    public class ServerFileTransferMessage : BinaryCommand
    {
        private readonly int _currentFileAddress;
        private readonly byte[] _fileBytes;

        public ServerFileTransferMessage(ISerialPortCommunicator communicator, int currentFileAddress, byte[] fileBytes)
            : base(BinaryCommandType.FileTransferMessage, communicator, CrcType.Crc16, true)
        {
            _currentFileAddress = currentFileAddress;
            _fileBytes = fileBytes;
        }

        protected override byte[] GetPacketData()
        {
            var result = new List<byte>();
            result.AddRange(_currentFileAddress.GetBytes());
            // The chunk is appended after the address exactly as given; a null array makes
            // AddRange throw ArgumentNullException.
            result.AddRange(_fileBytes);
            return result.ToArray();
        }
    }
}
