/*
 * Every negative acknowledgement counts as a valid acknowledgement. IsConsoleNack decodes the data
 * again on each read and is true whenever the text contains a plus sign.
 */
using System.Collections.Generic;
using System.Linq;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    public class ClientNegativeAcknowledge : DeviceMessage
    {
        public ClientNegativeAcknowledge(string comPort, IEnumerable<byte> data)
            : base(UsbDeviceMessageType.ClientNegativeAcknowledge, comPort, data)
        {
        }

        public bool IsConsoleNack
        {
            get { return GetMessage().Contains("+"); }
        }

        public override bool IsValidAcknowledgement
        {
            get { return true; }
        }
    }
}
