/*
 * Decodes the binary file-transfer info reply into three 32-bit fields at payload offsets 0, 4 and
 * 8, so a full payload is 12 bytes. It is typed as the transfer-initiate message.
 */
using System.Collections.Generic;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    public class ClientFileTransferInfo : DeviceBinaryMessage
    {

        public int MemorySize { get; }
        public int CurrentFileAddress { get; }
        public int MaxPayloadLength { get; }

        public ClientFileTransferInfo(string comPort, IEnumerable<byte> data)
            : base(UsbDeviceBinaryMessageType.FileTransferInitiate, comPort, data)
        {
            MemorySize = Payload.ToInt32();
            CurrentFileAddress = Payload.ToInt32(4);
            MaxPayloadLength = Payload.ToInt32(8);
        }

    }

}
