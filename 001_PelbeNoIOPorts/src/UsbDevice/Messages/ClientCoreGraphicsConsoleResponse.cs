/*
 * Interprets the reply to a request to enter graphics console mode. The reply is recognised if it
 * carries either the success text or the failure text, and WasSuccess records which one.
 */
namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    using System.Collections.Generic;
    using Enums;

    public class ClientCoreGraphicsConsoleResponse : DeviceMessage
    {
        private readonly bool _isValid;
        private const string SuccessResponse = "HOST:IN GRAPHICS CONSOLE MODE";
        private const string FailureResponse = "FAIL???";

        public ClientCoreGraphicsConsoleResponse(string comPort, IEnumerable<byte> data)
            : base(UsbDeviceMessageType.ClientCoreGraphicsConsoleResponse, comPort, data)
        {
            var message = GetMessage();
            _isValid = IsValidMessage(message);
            if (_isValid)
            {
                // WasSuccess stays false for an unrecognised reply, so read IsValidAcknowledgement
                // first to tell a failure from an unreadable reply.
                WasSuccess = message.Contains(SuccessResponse);
            }
        }
        public override bool IsValidAcknowledgement
        {
            get { return _isValid; }
        }

        public bool WasSuccess { get; private set; }

        public static bool IsValidMessage(string message)
        {
            return message.Contains(SuccessResponse) || 
                   message.Contains(FailureResponse);
        }
    }
}
