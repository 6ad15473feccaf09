/*
 * Abstract base for incoming hail messages that also carry a device type and subtype. Its
 * constructor passes the type, sender address and raw bytes to ZigbeeHailMessage, then stores the
 * device fields once. Subtype falls back to its default when omitted.
 */
using System.Collections.Generic;
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Messages
{
    public abstract class BaseDeviceZigbeeHailMessage : ZigbeeHailMessage
    {
        public DeviceType DeviceType { get; private set; }
        public SubType Subtype { get; private set; }

        protected BaseDeviceZigbeeHailMessage(HailMessageType hailMessageType, string sourceAddress, List<byte> data,
            DeviceType deviceType, SubType subtype = default(SubType)) : base(hailMessageType, sourceAddress, data)
        {
            DeviceType = deviceType;
            Subtype = subtype;
        }
    }
}
