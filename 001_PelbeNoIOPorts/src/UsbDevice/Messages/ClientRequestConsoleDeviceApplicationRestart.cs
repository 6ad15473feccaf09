/*
 * Recognises the reply saying the console device must be reset for changes to take effect.
 * IsValidAcknowledgement is true only when the reply contains that exact upper-case text, because
 * the match is case-sensitive.
 */
using System.Collections.Generic;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    public class ClientRequestConsoleDeviceApplicationRestart : DeviceMessage
    {
        private const string StandardZigbeeChannelWriteResponse = "MUST RESET FOR CHANGES TO TAKE EFFECT";

        public ClientRequestConsoleDeviceApplicationRestart(string comPort, IEnumerable<byte> data)
            : base(UsbDeviceMessageType.ClientRequestConsoleDeviceApplicationRestart, comPort, data)
        {
        }

        public override bool IsValidAcknowledgement
        {
            get { return GetMessage().Contains(StandardZigbeeChannelWriteResponse); }
        }
    }
}
