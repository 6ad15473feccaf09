/*
 * Parses a device registration payload into a list of slave device records and publishes the
 * message on the event hub. The constructor reads the device count at offset 5. It then decodes
 * that many fixed-size 8-byte records starting at offset 6. Each record becomes a nested
 * SlaveDevice that always reports itself as the sender.
 */
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Messages
{
    public class ClientDeviceRegistration : ZigbeeHailMessage
    {
        private const int DevicesStartingDataPosition = 6;
        private const int NumberOfDevicesDataPosition = 5;

        /// <summary>
        /// Counted from SlaveDevices on each read, so it follows any later reassignment of the list
        /// rather than the count byte in the payload.
        /// </summary>
        public byte NumberOfDevices => (byte)SlaveDevices.Count();
        public IEnumerable<ISlaveDeviceData> SlaveDevices { get; set; }

        public ClientDeviceRegistration(string sourceAddress, List<byte> data) : base(HailMessageType.ClientDeviceRegistration, sourceAddress, data)
        {
            var itemCount = data[NumberOfDevicesDataPosition];
            var startingPosition = DevicesStartingDataPosition;
            var tempList = new List<ISlaveDeviceData>();
            for (var i = 0; i < itemCount; i++)
            {
                // Record layout is a 4-byte id at +0, a 2-byte type at +4 and a 2-byte subtype at
                // +6; for example, the second record starts at 6 + 8 = 14, so its type is read at
                // 18.
                var deviceId = data.ToUInt32(startingPosition);
                var deviceType = (DeviceType)data.ToUInt16(startingPosition + 4);
                var subType = (SubType)data.ToUInt16(startingPosition + 6);
                tempList.Add(new SlaveDevice(deviceId, deviceType, subType));
                startingPosition += 8;
            }

            SlaveDevices = tempList;
        }

        public override string ToString() => $"{GetType().Name} (Id={Id}, NumberOfDevices={NumberOfDevices})";

        public override void PublishMessage() => EventHub.Publish(this);

        public class SlaveDevice : ISlaveDeviceData
        {
            public SlaveDevice(uint deviceId, DeviceType deviceType, SubType subType)
            {
                DeviceId = deviceId;
                DeviceType = deviceType;
                SubType = subType;
            }

            public SubType SubType { get; set; }

            public uint DeviceId { get; }
            public DeviceType DeviceType { get; set; }
            /// <summary>
            /// Fixed to true, so every device in a registration counts as a sender.
            /// </summary>
            public bool IsSender => true;
        }
    }
}
