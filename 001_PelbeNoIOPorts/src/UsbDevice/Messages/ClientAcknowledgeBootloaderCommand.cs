using System.Collections.Generic;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    /// <summary>
    /// Represents the acknowledgment message received for a device enter bootloader command.
    /// </summary>
    /// <see cref="UsbDevice.Messages.DeviceMessage" />
    public class ClientAcknowledgeBootloaderCommand : DeviceMessage
    {
        public ClientAcknowledgeBootloaderCommand(string comPort, IEnumerable<byte> data)
            : base(UsbDeviceMessageType.ClientAcknowledgeBootloaderCommand, comPort, data)
        {
        }

        public override bool IsValidAcknowledgement
        {
            // Any lowercase "q" anywhere in the reply counts, so most text replies pass.
            get { return GetMessage().Contains("q"); }
        }
    }
}
