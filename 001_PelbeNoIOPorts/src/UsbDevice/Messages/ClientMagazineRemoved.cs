using System.Collections.Generic;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    /// <summary>
    /// Represents the acknowledgment message received for the magazine being removed.
    /// </summary>
    /// <see cref="DeviceMessage" />
    public class ClientMagazineRemoved : DeviceMessage
    {
        public ClientMagazineRemoved(string comPort, IEnumerable<byte> data)
            : base(UsbDeviceMessageType.ClientMagazineRemoved, comPort, data)
        {
        }

        public override bool IsValidAcknowledgement
        {
            get { return true; }
        }
    }
}
