/*
 * Parses the reply to a recovery-time setting. RecoveryMilliseconds begins at the 1000 ms default,
 * and only a reply carrying "Recovery time set to(ms):" is valid and searched for a new value.
 */
using System;
using System.Collections.Generic;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    public class ClientAcknowledgeRecoveryMilliseconds : DeviceMessage
    {
        public const string ValidMessage = "Recovery time set to(ms):";

        private const int DefaultRecoveryMilliseconds = 1000;

        public ClientAcknowledgeRecoveryMilliseconds(string comPort, IEnumerable<byte> data) : base(UsbDeviceMessageType.ClientAcknowledgeRecoveryMilliseconds, comPort, data)
        {
            // Unlike most of our messages, we are creating the client acknowledgement even if the device doesn't return a properly formatted message.
            RecoveryMilliseconds = DefaultRecoveryMilliseconds;

            if (!GetMessage().Contains(ValidMessage))
            {
                return;
            }

            IsValidAcknowledgement = true;

            // Removing the prefix and line breaks leaves the number alone; "Recovery time set
            // to(ms): 3000\r\n" gives " 3000", parsed as 3000, while a valid reply without a
            // number keeps 1000.
            var messageSplit = GetMessage().Split(new[] { "\r", "\n", ValidMessage }, StringSplitOptions.RemoveEmptyEntries);

            foreach (var message in messageSplit)
            {
                if (int.TryParse(message, out int result))
                {
                    RecoveryMilliseconds = result;
                }
            }
        }

        public override bool IsValidAcknowledgement { get; }

        public int RecoveryMilliseconds { get; }
    }
}
