/*
 * Builds the FileTransferWriteRequest binary command using Crc16. The payload has four integer
 * fields in a fixed order: source address, flash destination, length and write target. The
 * caller's hash bytes follow them.
 */
using System.Collections.Generic;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    public class ServerFileTransferWriteRequest : BinaryCommand
    {
        private readonly int _fileSourceAddress;
        private readonly int _flashDestinationAddress;
        private readonly int _length;
        private readonly FileTransferWriteTarget _deviceEndPoint;
        private readonly byte[] _hash;

        public ServerFileTransferWriteRequest(ISerialPortCommunicator communicator, int fileSourceAddress, int flashDestinationAddress,
            int length, FileTransferWriteTarget deviceEndPoint, byte[] fileHash) : base(BinaryCommandType.FileTransferWriteRequest, communicator,
                CrcType.Crc16, true)
        {
            _fileSourceAddress = fileSourceAddress;
            _flashDestinationAddress = flashDestinationAddress;
            _length = length;
            _deviceEndPoint = deviceEndPoint;
            _hash = fileHash;
        }

        protected override byte[] GetPacketData()
        {
            var result = new List<byte>();
            result.AddRange(_fileSourceAddress.GetBytes());
            result.AddRange(_flashDestinationAddress.GetBytes());
            result.AddRange(_length.GetBytes());
            // The write target enum goes through int, so its bytes are those of its numeric value.
            result.AddRange(((int) _deviceEndPoint).GetBytes());
            // The hash goes in raw with no length prefix, so the payload length depends on the
            // array passed in.
            result.AddRange(_hash);
            return result.ToArray();
        }
    }
}
