/*
 * Reads the magazine capacity from either the query reply or the write reply. The read form is
 * tried first and the write form only if that fails; MagazineSize keeps the successful parse, or 0
 * if neither succeeds.
 */
namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Enums;

    public class ClientMagazineCapacityResponse : DeviceMessage
    {
        public const string AcknowledgementMessage = "Currently:";
        public const string AcknowledgementWriteMessage = "Custom magazine capacity to:";
        public ClientMagazineCapacityResponse(string comPort, IEnumerable<byte> data)
            : base(UsbDeviceMessageType.ClientMagazineCapacityResponse, comPort, data)
        {
            var message = GetMessage();
            // Both calls share the out variable, and ParseValueFromMessage resets it to 0 first,
            // so a failed second attempt leaves 0.
            IsValidAcknowledgement = ParseValueFromMessage(message, AcknowledgementMessage, out var value) ||
                                     ParseValueFromMessage(message, AcknowledgementWriteMessage, out value);
            MagazineSize = value;
        }

        public override bool IsValidAcknowledgement
        {
            get;
        }

        public int MagazineSize
        {
            get;
        }

        private static bool ParseValueFromMessage(string message, string acknowledgement, out int value)
        {
            value = 0;
            if (!message.Contains(acknowledgement)) { return false; }
            // Example: '\r\nCurrently: 30\r\n' yields the line 'Currently: 30', which becomes
            // '30'. With no such line, the null-conditional gives null and TryParse fails.
            return int.TryParse(message
              .Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
              .FirstOrDefault(x => x.Contains(acknowledgement))?.Replace(acknowledgement,
                  string.Empty).Trim(), out value);
        }
    }
}
