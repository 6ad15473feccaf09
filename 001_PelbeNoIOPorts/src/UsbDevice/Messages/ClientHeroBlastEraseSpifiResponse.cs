/*
 * Wraps the reply to a whole SPIFI erase. It is valid when "Erase SPIFI:SUCCESS" or "Erase
 * SPIFI:FAIL" appears, and only then is WasSucess read from the reply.
 */
using System.Collections.Generic;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    public class ClientHeroBlastEraseSpifiResponse : DeviceMessage
    {
        readonly bool _isValid;

        const string SuccessResponse = "Erase SPIFI:SUCCESS";

        const string FailureResponse = "Erase SPIFI:FAIL";

        public bool WasSucess { get; private set; }

        public ClientHeroBlastEraseSpifiResponse(string comPort, IEnumerable<byte> data) : base(UsbDeviceMessageType.ClientHeroBlastEraseSpifiResponse, comPort, data)
        {
            var response = GetMessage();

            _isValid = IsValidMessage(response);

            if (!_isValid)
                return;

            // Stays false for an invalid reply; a reply containing both texts counts as success.
            WasSucess = response.Contains(SuccessResponse);
        }
        public override bool IsValidAcknowledgement => _isValid;

        public static bool IsValidMessage(string message)
        {
            return message.Contains(SuccessResponse) || message.Contains(FailureResponse);
        }
    }
}
