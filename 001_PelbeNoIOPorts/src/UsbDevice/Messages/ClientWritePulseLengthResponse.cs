/*
 * Checks once, in the constructor, whether the reply starts with Pulse length set to (ms):, and
 * keeps that result as the acknowledgement.
 */
using System.Collections.Generic;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    public class ClientWritePulseLengthResponse : DeviceMessage
    {
        public ClientWritePulseLengthResponse(string comPort, IEnumerable<byte> data)
            : base(UsbDeviceMessageType.ClientWritePulseLengthResponse, comPort, data)
        {
            IsValidAcknowledgement = GetMessage().StartsWith("Pulse length set to (ms):");
        }

        public override bool IsValidAcknowledgement { get; }
    }
}
