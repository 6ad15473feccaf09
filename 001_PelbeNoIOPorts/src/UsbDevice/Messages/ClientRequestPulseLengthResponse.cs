/*
 * Reads a pulse length by parsing the text after the reply's last colon as an int. On failure
 * IsValidAcknowledgement is false and PulseLength stays 0.
 */
using System.Collections.Generic;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    public class ClientRequestPulseLengthResponse : DeviceMessage
    {
        public ClientRequestPulseLengthResponse(string comPort, IEnumerable<byte> data)
            : base(UsbDeviceMessageType.ClientRequestPulseLengthResponse, comPort, data)
        {
            var message = GetMessage();
            var lastIndexOfZigbeeChannel = message.LastIndexOf(":", System.StringComparison.Ordinal);
            // With no colon the whole reply is parsed. "length:25\r\n" gives 25 because
            // int.TryParse allows trailing whitespace.
            message = message.Substring(lastIndexOfZigbeeChannel + 1);
            int pulseLength;
            IsValidAcknowledgement = int.TryParse(message, out pulseLength);

            if (IsValidAcknowledgement)
            {
                PulseLength = pulseLength;
            }
        }

        public sealed override bool IsValidAcknowledgement { get; }

        public int PulseLength { get; }
    }
}
