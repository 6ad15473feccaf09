using System;
using System.Collections.Generic;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    /// <summary>
    /// Reply to setting the detonation time. It keeps the 1000 ms default unless a valid reply
    /// carries an integer.
    /// </summary>
    public class ClientAcknowledgeDetonationMilliseconds : DeviceMessage
    {
        private const int DefaultDetonationMilliseconds = 1000;

        public const string ValidMessage = "Detonation time set to(ms):";

        public ClientAcknowledgeDetonationMilliseconds(string comPort, IEnumerable<byte> data) : base(UsbDeviceMessageType.ClientAcknowledgeDetonationMilliseconds, comPort, data)
        {
            // Unlike most of our messages, we are creating the client acknowledgement even if the device doesn't return a properly formatted message.
            DetonationMilliseconds = DefaultDetonationMilliseconds;

            if (!GetMessage().Contains(ValidMessage))
            {
                return;
            }

            IsValidAcknowledgement = true;

            // Always expect a "\r\n" to be sent back, so lets account for said expectation.
            var messageSplit = GetMessage().Split(new[] { "\r", "\n", ValidMessage }, StringSplitOptions.RemoveEmptyEntries);

            // If the prefix is present but no piece parses as an integer, the acknowledgement
            // stays valid with the 1000 ms default.
            foreach (var message in messageSplit)
            {
                if (int.TryParse(message, out int result))
                {
                    DetonationMilliseconds = result;
                }
            }
        }

        public int DetonationMilliseconds { get; }

        public override bool IsValidAcknowledgement { get; }
    }
}
