/*
 * Treats the reply to an application start as acknowledged when it contains the "Hero_Blast_App>"
 * prompt anywhere; the check runs once in the constructor and is cached.
 */
using System.Collections.Generic;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    public class ClientHeroBlastApplicationStartResponse : DeviceMessage
    {
        const string SuccessResponse = "Hero_Blast_App>";

        readonly bool _isValid;

        public ClientHeroBlastApplicationStartResponse(string comPort, IEnumerable<byte> data) : base(UsbDeviceMessageType.ClientHeroBlastApplicationStartResponse, comPort, data)
        {
            var response = GetMessage();

            _isValid = IsValidMessage(response);
        }

        public override bool IsValidAcknowledgement => _isValid;

        /// <summary>
        /// Static, so raw text can be checked without building a message.
        /// </summary>
        public static bool IsValidMessage(string message)
        {
            return message.Contains(SuccessResponse);
        }
    }
}
