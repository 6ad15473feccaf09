/*
 * Wraps the reply to an application sector erase. The reply is valid when it contains either the
 * success or the fail result text, and WasSuccess is set only for valid replies.
 */
using System.Collections.Generic;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    public class ClientHeroBlastApplicationEraseSectorResponse : DeviceMessage
    {
        const string SuccessResponse = "ERASE_RESULTS:SUCCESS";
        const string FailResponse = "ERASE_RESULTS:FAIL";

        readonly bool _isValid;

        public bool WasSuccess { get; private set; }

        public ClientHeroBlastApplicationEraseSectorResponse(string comPort, IEnumerable<byte> data) : base(UsbDeviceMessageType.ClientHeroBlastApplicationEraseSectorResponse, comPort, data)
        {
            var response = GetMessage();

            _isValid = IsValidMessage(response);

            if (!_isValid)
                return;

            // Stays false for an invalid reply; if both result texts appear, success is reported.
            WasSuccess = response.Contains(SuccessResponse);
        }

        public override bool IsValidAcknowledgement => _isValid;

        public static bool IsValidMessage(string message)
        {
            return message.Contains(SuccessResponse) || message.Contains(FailResponse);
        }
    }
}
