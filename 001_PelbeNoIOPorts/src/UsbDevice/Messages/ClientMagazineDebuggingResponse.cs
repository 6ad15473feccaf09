/*
 * Wraps a magazine debugging message from a device port; IsValidAcknowledgement is always true, so
 * the content is never checked.
 */
using System.Collections.Generic;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    public class ClientMagazineDebuggingResponse : DeviceMessage
    {
        public ClientMagazineDebuggingResponse(string comPort, IEnumerable<byte> data)
            : base(UsbDeviceMessageType.ClientMagazineDebugging, comPort, data)
        {
        }

        public override bool IsValidAcknowledgement
        {
            get { return true; }
        }
    }
}
