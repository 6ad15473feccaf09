/*
 * Reads the half-trigger or grip-button effect mode from a query reply, which is kept as raw text
 * and parsed each time Mode is read. An unrecognised reply or an unusable value gives
 * TriggerEffectMode.Error.
 */
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    public class ClientTriggerSettingResponse : DeviceMessage
    {
        public const string HalfTrigger = "Sets Half Trigger Effect, currently:";
        public const string GripTrigger = "Sets Half Grip Button, currently:";
        private readonly string _message;

        public ClientTriggerSettingResponse(string comPort, IEnumerable<byte> data)
            : base(UsbDeviceMessageType.ClientHalfTriggerSettingResponse, comPort, data)
        {
            _message = GetMessage();
        }

        public TriggerEffectMode Mode
        {
            get
            {
                if (!IsValidAcknowledgement)
                {
                    return TriggerEffectMode.Error;
                }

                var index = _message.LastIndexOf(":", System.StringComparison.InvariantCulture);
                if (index <= 0)
                {
                    return TriggerEffectMode.Error;
                }

                // Skips the colon and the space after it, so at least one character must follow
                // them.
                index = index + 2;
                // Only the first character is read, so the mode is a single digit: 'currently: 3
                // (...)' gives 3, and anything outside 0 to 5 gives Error.
                if (short.TryParse(_message.Substring(index).First().ToString(), out var returnValue) &&
                    returnValue is >= 0 and <= 5)
                {
                    return (TriggerEffectMode)returnValue;
                }
                return TriggerEffectMode.Error;

            }
        }

        public sealed override bool IsValidAcknowledgement
        {
            get
            {
                return _message.Contains(HalfTrigger) ||
                       _message.Contains(GripTrigger);
            }
        }
    }
}
