/*
 * Reads the laser lane setting from either the query reply or the write reply by scanning each
 * '\r'-separated line. A matching line later in the reply overwrites an earlier one.
 */
namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    using System.Collections.Generic;
    using System.Linq;
    using Common.Enums;
    using Enums;

    public class ClientLaserLaneResponse : DeviceMessage
    {
        public const string StandardLaserLaneResponse = "Sets the 785nm lane, currently ";
        public const string StandardLaserLaneWriteResponse = "785nm Lane set to ";
        public ClientLaserLaneResponse(string comPort, IEnumerable<byte> data) : base(UsbDeviceMessageType.ClientLaserLaneResponse, comPort, data)
        {
            var messages = GetMessage().Split('\r').ToList();
            foreach (var message in messages)
            {
                // Query form: the last two characters of the line hold the lane value.
                if (message.Contains("currently ") && LaserLaneType.TryParse(message.Substring(message.Length - 2), out LaserLaneType laneType))
                {
                    Type = laneType;
                }

                if (message.Contains(StandardLaserLaneWriteResponse))
                {
                    // Write form: the prefix is 18 characters, so index 19 is the first character
                    // after it when the line starts with the '\n' left by the split.
                    if (LaserLaneType.TryParse(message[19].ToString(), out LaserLaneType lane))
                    {
                        Type = lane;
                    }
                }
            }
        }

        public LaserLaneType Type { get; }

        public override bool IsValidAcknowledgement { get { return true; } }
    }
}
