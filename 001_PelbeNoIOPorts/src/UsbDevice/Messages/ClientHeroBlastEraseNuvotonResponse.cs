/*
 * Wraps the reply to a Nuvoton chip erase; it is valid when the text contains "Erase NUVOTON chip
 * Complete", checked once in the constructor.
 */
using System.Collections.Generic;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    public class ClientHeroBlastEraseNuvotonResponse : DeviceMessage
    {
        readonly bool _isValid;

        const string SuccessResponse = "Erase NUVOTON chip Complete";

        public bool WasSucess { get; private set; }

        public ClientHeroBlastEraseNuvotonResponse(string comPort, IEnumerable<byte> data) : base(UsbDeviceMessageType.ClientHeroBlastEraseNuvotonResponse, comPort, data)
        {
            var response = GetMessage();

            _isValid = IsValidMessage(response);

            if (!_isValid)
                return;

            // The validity test looks for this same text, so WasSucess is true exactly when the
            // acknowledgement is valid.
            WasSucess = response.Contains(SuccessResponse);
        }

        public override bool IsValidAcknowledgement => _isValid;

        public static bool IsValidMessage(string message)
        {
            return message.Contains(SuccessResponse);
        }
    }
}
