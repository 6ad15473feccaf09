/*
 * Decodes the binary missed-packet report of a file transfer: a 32-bit address at payload offset 0
 * and a 32-bit error code at offset 4.
 */
using System.Collections.Generic;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    public class ClientFileTransferMissed : DeviceBinaryMessage
    {

        public int Address { get; }
        public int ErrorCode { get; }

        public ClientFileTransferMissed(string comPort, IEnumerable<byte> data)
            : base(UsbDeviceBinaryMessageType.FileTransferMissed, comPort, data)
        {
            Address = Payload.ToInt32();
            ErrorCode = Payload.ToInt32(4);
        }

    }

}
