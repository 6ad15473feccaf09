/*
 * Decodes a print result reply. The reply is valid when its text contains either the success or
 * the fail marker, and WasSuccess reports which one appeared.
 */
using System.Collections.Generic;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    public class ClientHeroBlastPrintToScreenResponse : DeviceMessage
    {
        private const string SuccessResponse = "PRINT RESULTS:SUCCESS";
        private const string FailResponse = "PRINT RESULTS:FAIL";

        private readonly bool _isValid;

        public ClientHeroBlastPrintToScreenResponse(string comPort, IEnumerable<byte> data)
            : base(UsbDeviceMessageType.ClientHeroBlastPrintToScreenResponse, comPort, data)
        {
            var resultString = GetMessage();
            _isValid = IsValidMessage(resultString);
            if (_isValid)
            {
                // WasSuccess is left false when neither marker is present. If both markers appear,
                // success wins.
                WasSuccess = resultString.Contains(SuccessResponse);
            }
        }

        public override bool IsValidAcknowledgement
        {
            get { return _isValid; }
        }

        public bool WasSuccess { get; private set; }

        public static bool IsValidMessage(string message)
        {
            // The markers may sit anywhere in the text, because the check is Contains rather than
            // an exact match.
            return message.Contains(SuccessResponse) || message.Contains(FailResponse);
        }
    }
}
