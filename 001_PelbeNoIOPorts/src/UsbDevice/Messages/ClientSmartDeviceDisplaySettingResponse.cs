/*
 * Holds the reply to a display shield or flashlight query and evaluates it lazily: both properties
 * re-read the raw text kept by the constructor each time they are accessed.
 */
using System.Collections.Generic;
using System.Linq;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    public class ClientSmartDeviceDisplaySettingResponse : DeviceMessage
    {
        public const string ShieldResponse = "Sets Display Shield (on/off), currently:";
        public const string FlashlightResponse = "Sets Display Flashlight (on/off), currently:";
        private readonly string _message;

        public ClientSmartDeviceDisplaySettingResponse(string comPort, IEnumerable<byte> data)
            : base(UsbDeviceMessageType.ClientSmartDeviceDisplaySettingResponse, comPort, data)
        {
            _message = GetMessage();
        }

        public bool Enabled
        {
            get {
                if (!IsValidAcknowledgement)
                {
                    return false;
                }

                // Searches the whole reply, so the value is whatever follows the last colon
                // anywhere in it, not necessarily the colon after the marker.
                var index = _message.LastIndexOf(":", System.StringComparison.InvariantCulture);
                if (index <= 0)
                {
                    return false;
                }

                var indexValue = index + 1;
                // short.TryParse allows surrounding whitespace, so ' 1\r\n' still reads as 1. Only
                // exactly 1 counts as enabled, and any trailing text makes the parse fail and
                // gives false.
                if (short.TryParse(_message.Substring(indexValue), out var returnValue) &&
                    returnValue == 1)
                {
                    return true;
                }
                return false;

            }
        }

        /// <summary>
        /// Sealed, so subclasses cannot change how validity is judged.
        /// </summary>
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
