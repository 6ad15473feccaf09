using System.Collections.Generic;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    /// <summary>
    /// Zigbee bootloader acknowledgement that is always accepted as valid.
    /// </summary>
    public class ClientZigbeeBootloaderAck : DeviceMessage
    {
        public ClientZigbeeBootloaderAck(string comPort, IEnumerable<byte> data)
            : base(UsbDeviceMessageType.ClientZigbeeBootloaderAcknowledge, comPort, data)
        {
        }

        public override bool IsValidAcknowledgement
        {
            get { return true; }
        }
    }
}
