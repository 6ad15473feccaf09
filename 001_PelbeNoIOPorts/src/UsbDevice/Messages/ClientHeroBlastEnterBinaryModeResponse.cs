/*
 * Wraps the reply to entering binary mode; it is valid when the text contains "Entering binary
 * mode", checked once in the constructor.
 */
using System.Collections.Generic;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    public class ClientHeroBlastEnterBinaryModeResponse : DeviceMessage
    {
        const string SuccessResponse = "Entering binary mode";

        readonly bool _isValid;

        public bool WasSuccess { get; private set; }

        public ClientHeroBlastEnterBinaryModeResponse(string comPort, IEnumerable<byte> data) : base(UsbDeviceMessageType.ClientHeroBlastEnterBinaryModeResponse, comPort, data)
        {
            var response = GetMessage();

            _isValid = IsValidMessage(response);

            if (!_isValid)
                return;

            // The validity test and this test look for the same text, so WasSuccess is true
            // exactly when the acknowledgement is valid.
            WasSuccess = response.Contains(SuccessResponse);
        }

        public override bool IsValidAcknowledgement => _isValid;

        public static bool IsValidMessage(string message)
        {
            return message.Contains(SuccessResponse);
        }
    }
}
