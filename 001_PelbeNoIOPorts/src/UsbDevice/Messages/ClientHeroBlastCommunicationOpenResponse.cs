/*
 * Treats the reply to opening communication as acknowledged whenever the text contains two
 * consecutive semicolons anywhere; the test runs once in the constructor.
 */
using System.Collections.Generic;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    public class ClientHeroBlastCommunicationOpenResponse : DeviceMessage
    {
        readonly bool _isValid;

        const string ValidResponse = ";;";

        public ClientHeroBlastCommunicationOpenResponse(string comPort, IEnumerable<byte> data) : base(UsbDeviceMessageType.ClientHeroBlastCommunicationOpenResponse, comPort, data)
        {
            var response = GetMessage();

            _isValid = IsValidMessage(response);
        }

        public override bool IsValidAcknowledgement => _isValid;

        /// <summary>
        /// Static, so the raw reply can be checked before a message object exists.
        /// </summary>
        public static bool IsValidMessage(string message)
        {
            return message.Contains(ValidResponse);
        }
    }
}
