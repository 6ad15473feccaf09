/*
 * Counts the reply to a bootloader start as acknowledged when it contains "Remaining in
 * bootloader, reason", whatever reason follows; the result is computed once in the constructor.
 */
using System.Collections.Generic;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    public class ClientHeroBlastBootloaderStartResponse : DeviceMessage
    {
        const string SuccessResponse = "Remaining in bootloader, reason";

        readonly bool _isValid;

        public ClientHeroBlastBootloaderStartResponse(string comPort, IEnumerable<byte> data) : base(UsbDeviceMessageType.ClientHeroBlastBootloaderStartResponse, comPort, data)
        {
            var response = GetMessage();

            _isValid = IsValidMessage(response);
        }

        public override bool IsValidAcknowledgement => _isValid;

        /// <summary>
        /// Static, so the same test can run on raw reply text.
        /// </summary>
        public static bool IsValidMessage(string message)
        {
            return message.Contains(SuccessResponse);
        }
    }
}
