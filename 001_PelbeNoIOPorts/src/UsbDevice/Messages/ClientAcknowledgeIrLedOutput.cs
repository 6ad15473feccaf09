/*
 * Parses the reply to an IR LED level setting. The level starts at None and is read only when the
 * reply contains "ir led level set to:", which is also what makes the acknowledgement valid.
 */
using System;
using System.Collections.Generic;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    public class ClientAcknowledgeIrLedOutput : DeviceMessage
    {
        private const IrLedOuput DefaultIrLedOuput = IrLedOuput.None;

        public const string ValidMessage = "ir led level set to:";

        public ClientAcknowledgeIrLedOutput(string comPort, IEnumerable<byte> data) : base(UsbDeviceMessageType.ClientAcknowledgeIrLedOutput, comPort, data)
        {
            IrLedOuput = IrLedOuput.None;

            if (!GetMessage().Contains(ValidMessage))
            {
                return;
            }

            IsValidAcknowledgement = true;

            var messageSplit = GetMessage()
                .Split(new[] { "\r", "\n", ValidMessage }, StringSplitOptions.RemoveEmptyEntries);

            foreach (var message in messageSplit)
            {
                // Enum.TryParse ignores case and surrounding spaces, so a piece matching any
                // IrLedOuput name sets the level; the last match wins and unmatched pieces are
                // skipped.
                if (Enum.TryParse(message, true, out IrLedOuput result))
                {
                    IrLedOuput = result;
                }
            }
        }

        public IrLedOuput IrLedOuput { get; }

        public override bool IsValidAcknowledgement { get; }
    }
}
