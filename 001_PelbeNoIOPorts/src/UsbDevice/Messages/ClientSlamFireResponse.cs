/*
 * Reads the slam-fire setting from either the query reply or the write reply. The first line
 * holding either prefix has both prefixes stripped, is trimmed and parsed as an integer, and
 * Enabled is true only for 1.
 */
namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Enums;

    public class ClientSlamFireResponse : DeviceMessage
    {
        public const string AcknowledgmentMessage = "Sets Slamfire enabled on or off. Current:";
        public const string AcknowledgmentWriteMessage = "Slamfire enabled set to:";
        public override bool IsValidAcknowledgement { get; }

        public bool Enabled { get; set; }
        public ClientSlamFireResponse(string comPort, IEnumerable<byte> data)
            : base(UsbDeviceMessageType.ClientSlamFireResponse, comPort, data)
        {
            var message = GetMessage();
            IsValidAcknowledgement = ParseValueFromMessage(message, out var value);
            Enabled = value;
        }

        private bool ParseValueFromMessage(string message, out bool value)
        {
            value = false;
            if (!message.Contains(AcknowledgmentMessage) &&
                !message.Contains(AcknowledgmentWriteMessage)) { return false; }
            // Example: 'Slamfire enabled set to: 1' becomes '1', so Enabled is true and the
            // acknowledgement is valid. '0' is valid but disabled, and text that is not a number
            // makes the reply invalid.
            var returnValue = int.TryParse(message
                .Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                .FirstOrDefault(x => x.Contains(AcknowledgmentMessage) || x.Contains(AcknowledgmentWriteMessage))?
                .Replace(AcknowledgmentMessage, string.Empty)?
                .Replace(AcknowledgmentWriteMessage, string.Empty)
                .Trim(), out var returnInt);
            // A failed parse leaves returnInt at 0, so Enabled is false whenever the
            // acknowledgement is invalid.
            value = returnInt == 1;
            return returnValue;
        }
    }
}
