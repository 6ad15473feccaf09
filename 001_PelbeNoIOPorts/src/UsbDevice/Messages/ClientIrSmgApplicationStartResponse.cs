/*
 * Treats the reply to an application start as acknowledged when it contains "_App>" anywhere, so
 * any prompt ending that way, such as "Hero_Blast_App>", qualifies; the text is cached and tested
 * on each read.
 */
using System.Collections.Generic;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    public class ClientIrSmgApplicationStartResponse : DeviceMessage
    {
        const string Response = "_App>";

        readonly string _message;

        public ClientIrSmgApplicationStartResponse(string comPort, IEnumerable<byte> data) : base(UsbDeviceMessageType.ClientIrSmgApplicationStartResponse, comPort, data)
        {
            _message = GetMessage();
        }

        public override bool IsValidAcknowledgement => IsValidMessage(_message);

        public static bool IsValidMessage(string message)
        {
            return message.Contains(Response);
        }
    }
}
