/*
 * Reads a magazine size from either of two replies: the read reply "Sets the Magazine size,
 * currently" or the write reply "Magazine size set to ". The read form is tried first, and the
 * write form only if that fails. MagazineSize is 0 when neither parses.
 */
using System.Collections.Generic;
using System.Linq;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    public class ClientMagazineSizeResponse : DeviceMessage
    {
        public const string AcknowledgementMessage = "Sets the Magazine size, currently";
        public const string AcknowledgementWriteMessage = "Magazine size set to ";

        public ClientMagazineSizeResponse(string comPort, IEnumerable<byte> data)
            : base(UsbDeviceMessageType.ClientMagazineSizeResponse, comPort, data)
        {
            var message = GetMessage();
            int value;

            IsValidAcknowledgement = ParseValueFromMessage(message, AcknowledgementMessage, out value)
                                     || ParseValueFromMessage(message, AcknowledgementWriteMessage, out value);

            MagazineSize = value;
        }

        public override bool IsValidAcknowledgement { get; }

        public int MagazineSize { get; }

        private static bool ParseValueFromMessage(string message, string acknowledgement, out int value)
        {
            value = 0;
            if (!message.Contains(acknowledgement))
            {
                return false;
            }

            // Takes the first line holding the prompt, removes the prompt and trims the rest, so
            // "Magazine size set to 30" yields 30.
            return int.TryParse(message.Split(new[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries)
                .FirstOrDefault(x => x.Contains(acknowledgement))?
                .Replace(acknowledgement, string.Empty)
                .Trim(), out value);
        }
    }
}
