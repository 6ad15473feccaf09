/*
 * Wraps the device's reply to a forced bootloader entry; it counts as acknowledged whenever the
 * text from GetMessage contains "ACK" anywhere, matched case-sensitively.
 */
using System.Collections.Generic;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    public class ClientAcknowledgeForceDeviceBootloader : DeviceMessage
    {
        public ClientAcknowledgeForceDeviceBootloader(string comPort, IEnumerable<byte> data) : base(UsbDeviceMessageType.ClientAcknowledgeForceDeviceBootloader, comPort, data)
        {
        }

        public override bool IsValidAcknowledgement => GetMessage().Contains("ACK");
    }
}
