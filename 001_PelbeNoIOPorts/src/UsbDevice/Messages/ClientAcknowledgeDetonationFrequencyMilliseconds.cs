/*
 * Parses the device's reply to a detonation-frequency setting. The value stays at the 1000 ms
 * default unless the reply contains the expected prefix, and that prefix alone is what makes the
 * acknowledgement valid.
 */
using System;
using System.Collections.Generic;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    public class ClientAcknowledgeDetonationFrequencyMilliseconds : DeviceMessage
    {
        public const int DefaultDetonationFrequencyMilliseconds = 1000;

        public const string ValidMessage = "Detonation frequency set to(ms):";

        public ClientAcknowledgeDetonationFrequencyMilliseconds(string comPort, IEnumerable<byte> data) : base(UsbDeviceMessageType.ClientAcknowledgeDetonationFrequencyMilliseconds, comPort, data)
        {
            // Unlike most of our messages, we are creating the client acknowledgement even if the device doesn't return a properly formatted message.
            DetonationFrequencyMilliseconds = DefaultDetonationFrequencyMilliseconds;

            if (!GetMessage().Contains(ValidMessage))
            {
                return;
            }

            IsValidAcknowledgement = true;

            // The prefix and line breaks act as separators so only the number remains; "Detonation
            // frequency set to(ms):250\r\n" leaves the single piece "250", which sets 250, while a
            // valid reply with no parseable number keeps 1000.
            var messageSplit = GetMessage()
                .Split(new[] { "\r", "\n", ValidMessage }, StringSplitOptions.RemoveEmptyEntries);

            foreach (var message in messageSplit)
            {
                if (int.TryParse(message, out int result))
                {
                    DetonationFrequencyMilliseconds = result;
                }
            }
        }

        public int DetonationFrequencyMilliseconds { get; }

        public override bool IsValidAcknowledgement { get; }
    }
}
