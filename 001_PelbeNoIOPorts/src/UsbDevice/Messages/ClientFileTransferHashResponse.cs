/*
 * Decodes the binary file-transfer hash reply from the payload that DeviceBinaryMessage splits
 * out: a 32-bit start address at offset 0, a 32-bit length at offset 4 and a 16-byte hash from
 * offset 8.
 */
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    public class ClientFileTransferHashResponse : DeviceBinaryMessage
    {

        public int StartingAddress { get; }
        public int Length { get; }

        public byte[] Hash { get; }

        public ClientFileTransferHashResponse(string comPort, IEnumerable<byte> data)
            : base(UsbDeviceBinaryMessageType.FileTransferHashResponse, comPort, data)
        {
            StartingAddress = Payload.ToInt32();
            Length = Payload.ToInt32(4);
            // Take returns fewer than 16 bytes if the payload is shorter than 24.
            Hash = Payload.Skip(8).Take(16).ToArray();
        }

    }

}
