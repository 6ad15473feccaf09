/*
 * Holds the reply to a display shield or flashlight write and evaluates it lazily from the raw
 * text kept by the constructor. It is tagged with the display-setting message type.
 */
using System.Collections.Generic;
using System.Linq;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    public class ClientSmartDeviceWriteSettingResponse : DeviceMessage
    {
        public const string ShieldResponse = "Setting Display Shield to:";
        public const string FlashlightResponse = "Setting Display Flashlight to:";
        private readonly string _message;

        public ClientSmartDeviceWriteSettingResponse(string comPort, IEnumerable<byte> data)
            : base(UsbDeviceMessageType.ClientSmartDeviceDisplaySettingResponse, comPort, data)
        {
            _message = GetMessage();
        }

        public bool Success
        {
            get
            {
                if (!IsValidAcknowledgement)
                {
                    return false;
                }

                // Uses the last colon in the whole reply, so a later line containing a colon
                // changes what is parsed.
                var index = _message.LastIndexOf(":", System.StringComparison.InvariantCulture);
                if (index <= 0)
                {
                    return false;
                }

                var indexValue = index + 1;
                // Any number after the colon counts as success, whatever its value: 'Setting
                // Display Shield to: 0' succeeds just as ': 1' does.
                if (short.TryParse(_message.Substring(indexValue), out var returnValue))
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
                return _message.Contains(ShieldResponse) ||
                       _message.Contains(FlashlightResponse);
            }
        }
    }
}
