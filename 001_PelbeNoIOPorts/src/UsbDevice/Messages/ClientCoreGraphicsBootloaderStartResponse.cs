/*
 * Recognises the device's reply to a graphics bootloader start request. The acknowledgement is
 * valid only when the reply text contains the raw-bootloader marker, and nothing else is read from
 * the reply.
 */
using System.Collections.Generic;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    public class ClientCoreGraphicsBootloaderStartResponse : DeviceMessage
    {
        private const string SuccessResponse = "[RAW BOOTLOADER]";
        private readonly bool _isValid;

        public ClientCoreGraphicsBootloaderStartResponse(string comPort, IEnumerable<byte> data)
           : base(UsbDeviceMessageType.ClientCoreGraphicsBootloaderStartResponse, comPort, data)
        {
            var message = GetMessage();
            // Checked once here and cached, so IsValidAcknowledgement does not rescan the text.
            _isValid = IsValidMessage(message);
        }
        public override bool IsValidAcknowledgement
        {
            get
            { return _isValid; }
        }

        public static bool IsValidMessage(string message)
        {
            return message.Contains(SuccessResponse);
        }
    }
}
