/*
 * Checks a half-trigger or grip-button write reply. Success is true when a digit from 0 to 5
 * follows the last colon and its space, while validity depends only on the prefix text being
 * present.
 */
using System.Collections.Generic;
using System.Linq;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    public class ClientTriggerWriteSettingResponse : DeviceMessage
    {
        public const string HalfTriggerResponse = "Setting Half Trigger Effect to: ";
        public const string GripResponse = "Setting Grip Button Effect to: ";
        private readonly string _message;

        public ClientTriggerWriteSettingResponse(string comPort, IEnumerable<byte> data)
            : base(UsbDeviceMessageType.ClientSmartDeviceDisplaySettingResponse, comPort, data)
        {
            _message = GetMessage();
        }

        public bool Success
        {
            get
            {
                // Unlike the read-side reply, Success does not first check IsValidAcknowledgement,
                // so any text containing a colon can yield true.
                var index = _message.LastIndexOf(":", System.StringComparison.InvariantCulture);
                if (index <= 0)
                {
                    return false;
                }

                // Both prefixes end in ': ', so index + 2 lands on the first value character; for
                // example, 'to: 4' gives 4.
                index = index + 2;
                if (short.TryParse(_message.Substring(index).First().ToString(), out var returnValue) &&
                    returnValue is >= 0 and <= 5)
                {
                    return true;
                }
                return false;

            }
        }

        public sealed override bool IsValidAcknowledgement
        {
            get
            {
                return _message.Contains(HalfTriggerResponse) ||
                       _message.Contains(GripResponse);
            }
        }
    }
}
