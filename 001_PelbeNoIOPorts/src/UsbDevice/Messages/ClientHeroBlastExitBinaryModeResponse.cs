/*
 * Wraps the reply to leaving binary mode. It is valid when "EXIT BIN MODE:SUCCESS" or "EXIT BIN
 * MODE:FAIL" appears, and only then is WasSuccess read from the reply.
 */
using System.Collections.Generic;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    public class ClientHeroBlastExitBinaryModeResponse : DeviceMessage
    {
        const string SuccessResponse = "EXIT BIN MODE:SUCCESS";
        const string FailResponse = "EXIT BIN MODE:FAIL";

        readonly bool _isValid;

        public bool WasSuccess { get; private set; }

        public ClientHeroBlastExitBinaryModeResponse(string comPort, IEnumerable<byte> data) : base(UsbDeviceMessageType.ClientHeroBlastExitBinaryModeResponse, comPort, data)
        {
            var response = GetMessage();

            _isValid = IsValidMessage(response);

            if (!_isValid)
                return;

            // Stays false for an invalid reply; a reply containing both texts counts as success.
            WasSuccess = response.Contains(SuccessResponse);
        }

        public override bool IsValidAcknowledgement => _isValid;

        public static bool IsValidMessage(string message)
        {
            return message.Contains(SuccessResponse) || message.Contains(FailResponse);
        }
    }
}
