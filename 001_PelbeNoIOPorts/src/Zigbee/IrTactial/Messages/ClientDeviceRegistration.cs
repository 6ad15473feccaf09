/*
 * Decodes a device registration reply laid out as a 32-bit slot at byte 1, a 32-bit device id at
 * byte 5 and a 16-bit type at byte 9, with byte 0 holding the message type.
 */
using System.Collections.Generic;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.IrTactial.Commands;
using PelbeNo.IO.Ports.Zigbee.IrTactial.Enums;

namespace PelbeNo.IO.Ports.Zigbee.IrTactial.Messages
{
    public class ClientDeviceRegistration : ZigbeeOldMessage
    {
        private const int DeviceSlotDataPosition = 1;
        private const int DeviceIdDataPosition = 5;
        private const int DeviceTypeDataPosition = 9;

        public ClientDeviceRegistration(string sourceAddress, List<byte> data) : base((byte) IrTacticalMessageType.ClientDeviceRegistration, sourceAddress, data)
        {
            DeviceSlot = (DeviceSlot)data.ToInt32(DeviceSlotDataPosition);
            DeviceId = data.ToUInt32(DeviceIdDataPosition);
            // An id of uint.MaxValue skips the type bytes entirely and reports DeviceType.Unknown,
            // so such a frame only has to reach byte 8.
            if (DeviceId == uint.MaxValue)
            {
                DeviceType = DeviceType.Unknown;
            }
            else
            {
                DeviceType = (DeviceType) data.ToInt16(DeviceTypeDataPosition);
            }
        }
        public DeviceSlot DeviceSlot { get; private set; }
        public uint DeviceId { get; private set; }
        public DeviceType DeviceType { get; private set; }
    }
}
