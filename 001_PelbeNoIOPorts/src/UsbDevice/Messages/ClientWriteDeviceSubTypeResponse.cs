/*
 * Reads the sub type a device reports after a sub type write. Each line, split on carriage
 * returns, that contains "Device Sub type set to:" passes the text after its last colon to
 * ClientRequestDeviceSubTypeResponse.ParseOutSubType, so the last such line wins. SubType keeps
 * its default when no line matches, and IsValidAcknowledgement is true regardless.
 */
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    /// <summary>
    /// Represents the acknowledgment message received for a device type command.
    /// </summary>
    /// <see cref="DeviceMessage"/>
    public class ClientWriteDeviceSubTypeResponse : DeviceMessage
    {
        public ClientWriteDeviceSubTypeResponse(string comPort, IEnumerable<byte> data)
            : base(UsbDeviceMessageType.ClientAcknowledgeSubType, comPort, data)
        {
            var lines = GetMessage().Split('\r').ToList();
            foreach (var line in lines)
            {
                if (line.Contains("Device Sub type set to:"))
                {
                    var responseString = line.Split(':').Last();
                    SubType = ClientRequestDeviceSubTypeResponse.ParseOutSubType(responseString);
                }
            }
        }

        public override bool IsValidAcknowledgement
        {
            get { return true; }
        }

        public SubType SubType { get; set; }
    }
}
