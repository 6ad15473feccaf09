/*
 * Decodes the IR mode reply. It is valid only when the text starts with IR Output mode set to:,
 * and this is checked again on every read.
 */
using System.Collections.Generic;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    public class ClientWriteHeroBlastIrModeResponse : DeviceMessage
    {
        public ClientWriteHeroBlastIrModeResponse(string comPort, IEnumerable<byte> data)
            : base(UsbDeviceMessageType.ClientWriteHeroBlastIrModeResponse, comPort, data)
        {
        }

        public override bool IsValidAcknowledgement
        {
            get { return GetMessage().StartsWith("IR Output mode set to:"); }
        }
    }
}
