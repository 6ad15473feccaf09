/*
 * Wraps the reply to an application write. It is valid only when "WRITE_RESULTS:SUCCESS" or
 * "WRITE_RESULTS:FAIL" appears, and only then is WasSuccess read from the reply.
 */
using System.Collections.Generic;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    public class ClientHeroBlastApplicationWriteResponse : DeviceMessage
    {
        const string SuccessResponse = "WRITE_RESULTS:SUCCESS";
        const string FailResponse = "WRITE_RESULTS:FAIL";

        readonly bool _isValid;

        public bool WasSuccess { get; private set; }

        public ClientHeroBlastApplicationWriteResponse(string comPort, IEnumerable<byte> data) : base(UsbDeviceMessageType.ClientHeroBlastApplicationWriteResponse, comPort, data)
        {
            var response = GetMessage();

            _isValid = IsValidMessage(response);

            if (!_isValid)
                return;

            // Remains false for an invalid reply; a reply containing both texts counts as success,
            // because only the success text is looked for.
            WasSuccess = response.Contains(SuccessResponse);
        }

        public override bool IsValidAcknowledgement => _isValid;

        public static bool IsValidMessage(string message)
        {
            return message.Contains(SuccessResponse) || message.Contains(FailResponse);
        }
    }
}
