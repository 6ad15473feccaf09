/*
 * Interprets the device's text reply to a device-type write. The reply counts as recognised when
 * it holds either the confirmation text or the password-required text, and WasSuccess then tells
 * which of the two came back.
 */
namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    using System.Collections.Generic;
    using Enums;

    public class ClientAcknowledgeDeviceTypeSet : DeviceMessage
    {
        private readonly bool _isValid;
        private const string SuccessResponse = "Wrote device type:";
        private const string FailedResponse = "Must supply Device type password first";

        public ClientAcknowledgeDeviceTypeSet(string comPort, IEnumerable<byte> data)
            : base(UsbDeviceMessageType.ClientAcknowledgeDeviceTypeSet, comPort, data)
        {
            var message = GetMessage();
            _isValid = IsValidMessage(message);
            if (_isValid)
            {
                // This is only checked once the reply is recognised. If both texts appear, the
                // success text wins, and an unrecognised reply leaves WasSuccess false.
                WasSuccess = message.Contains(SuccessResponse);
            }
        }
        public override bool IsValidAcknowledgement
        {
            get { return _isValid; }
        }

        public bool WasSuccess
        {
            get;
        }

        public static bool IsValidMessage(string message)
        {
            return message.Contains(SuccessResponse) || 
                   message.Contains(FailedResponse);
        }
    }
}
