using System.Collections.Generic;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    /// <summary>
    /// Represents the acknowledgment message received for a device type command.
    /// </summary>
    /// <see cref="DeviceMessage"/>
    public class ClientAcknowledgeCommandModuleSettings : DeviceMessage
    {
        public ClientAcknowledgeCommandModuleSettings(string comPort, IEnumerable<byte> data)
            : base(UsbDeviceMessageType.ClientAcknowledgeCommandModuleSettings, comPort, data)
        {
        }

        public override bool IsValidAcknowledgement
        {
            // Any "OK" substring anywhere in the reply counts as an acknowledgement.
            get { return GetMessage().Contains("OK"); }
        }
    }
}
