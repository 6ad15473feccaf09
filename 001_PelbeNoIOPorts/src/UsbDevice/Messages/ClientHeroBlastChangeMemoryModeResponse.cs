/*
 * Wraps the reply to a memory mode change. It is valid when it contains the ENABLED or the
 * DISABLED confirmation, and only then is IsMemoryEnabled set, to true for the ENABLED text.
 */
using System.Collections.Generic;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    public class ClientHeroBlastChangeMemoryModeResponse : DeviceMessage
    {
        readonly bool _isValid;

        const string DisabledResponse = "Memory Mode set to:DISABLED";
        const string EnabledResponse = "Memory Mode set to:ENABLED";

        /// <summary>
        /// Stays false for an invalid reply, so check IsValidAcknowledgement before relying on it.
        /// </summary>
        public bool IsMemoryEnabled { get; private set; }

        public ClientHeroBlastChangeMemoryModeResponse(string comPort, IEnumerable<byte> data) : base(UsbDeviceMessageType.ClientHeroBlastChangeMemoryModeResponse, comPort, data)
        {
            var response = GetMessage();

            _isValid = IsValidMessage(response);

            if (!_isValid)
                return;

            IsMemoryEnabled = response.Contains(EnabledResponse);
        }

        public override bool IsValidAcknowledgement => _isValid;

        public static bool IsValidMessage(string message)
        {
            return message.Contains(EnabledResponse) || message.Contains(DisabledResponse);
        }
    }
}
