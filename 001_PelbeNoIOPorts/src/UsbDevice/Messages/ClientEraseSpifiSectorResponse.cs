/*
 * Wraps the reply to a SPIFI sector erase. The reply is valid when it contains "Erase SPIFI
 * sector:" together with "SUCCESS" or "FAIL", while IsSuccess checks only for "SUCCESS" anywhere.
 */
using System.Collections.Generic;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    public class ClientEraseSpifiSectorResponse : DeviceMessage
    {
        const string Reponse = "Erase SPIFI sector:";

        const string Success = "SUCCESS";

        const string Fail = "FAIL";

        readonly string _message;

        public ClientEraseSpifiSectorResponse(string comPort, IEnumerable<byte> data) : base(UsbDeviceMessageType.ClientEraseSpifiSectorResponse, comPort, data)
        {
            _message = GetMessage();
        }

        public bool IsSuccess => _message.Contains(Success);

        public override bool IsValidAcknowledgement => IsValidMessage(_message);

        /// <summary>
        /// Static, so the raw reply text can be tested before a message object is built.
        /// </summary>
        public static bool IsValidMessage(string message)
        {
            return message.Contains(Reponse) && (message.Contains(Success) || message.Contains(Fail));
        }
    }
}
