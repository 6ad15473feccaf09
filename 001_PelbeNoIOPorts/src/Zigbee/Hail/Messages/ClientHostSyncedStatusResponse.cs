/*
 * Decodes a host's status reply: an 8-byte host address, a flags byte and a list of per-device
 * status records. The constructor walks the records at a fixed 12-byte stride and turns each into
 * a nested DeviceStatus, whose flags also mark which device is the sender. SenderDeviceType then
 * picks that device's type out of the list.
 */
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Messages
{
    public class ClientHostSyncedStatusResponse : ZigbeeHailMessage
    {
        private const int HostAddressDataPostion = 5;
        private const int Flags_Data_Postion = 13;
        private const int NumberOfDevicesDataPosition = 14;
        private const int SlaveDeviceStartingDataPosition = 15;

        /// <summary>
        /// Bit masks tested against the single flags byte at offset 13; each bit maps to one
        /// boolean property.
        /// </summary>
        private const byte FLAG_IN_A_GAME           = 1;
        private const byte FLAG_SYNCED_TO_ICE       = 2;
        private const byte FLAG_SYNCED_TO_OVERRIDE  = 4;
        
        public ClientHostSyncedStatusResponse(string sourceAddress, List<byte> data) : base(HailMessageType.ClientHostSyncedStatusResponse, sourceAddress, data)
        {
            DeviceStatuses = new List<ISlaveDeviceData>();
            // Bytes 5 to 12 are read as a 64-bit value and formatted as 16 uppercase hex digits,
            // zero-padded, so a value of 0x1A yields 000000000000001A.
            HostAddress = data.ToInt64(HostAddressDataPostion).ToString("X16");
            InGame = (data[Flags_Data_Postion] & FLAG_IN_A_GAME) != 0;
            Synced_To_ICE = (data[Flags_Data_Postion] & FLAG_SYNCED_TO_ICE) != 0;
            Synced_To_Override = (data[Flags_Data_Postion] & FLAG_SYNCED_TO_OVERRIDE) != 0;
            NumberOfDevices = data[NumberOfDevicesDataPosition];

            var currentSlaveDevicesPosition = SlaveDeviceStartingDataPosition;

            // Each record is 12 bytes: a 4-byte id at +0, a 1-byte type at +4, 2-byte major, minor
            // and modifier versions at +5, +7 and +9, and flags at +11. The second record
            // therefore starts at 15 + 12 = 27.
            for (var i = 0; i < NumberOfDevices; i++)
            {
                var deviceId        = data.ToUInt32(currentSlaveDevicesPosition);
                var deviceType      = (DeviceType)data[currentSlaveDevicesPosition + 4];
                var majorSwVersion  = data.ToInt16(currentSlaveDevicesPosition + 5);
                var minorSwVersion  = data.ToInt16(currentSlaveDevicesPosition + 7);
                var modSwVersion    = data.ToInt16(currentSlaveDevicesPosition + 9);
                var flags           = (DeviceStatusFlag)data[currentSlaveDevicesPosition + 11];

                currentSlaveDevicesPosition += 12;

                DeviceStatuses.Add(new DeviceStatus(deviceId, deviceType, majorSwVersion, minorSwVersion, modSwVersion, flags));
            }
        }

        public List<ISlaveDeviceData> DeviceStatuses { get; set; }
        public string HostAddress { get; set; }
        public bool InGame { get; set; }
        public bool Synced_To_ICE { get; set; }
        public bool Synced_To_Override { get; set; }
        public byte NumberOfDevices { get; set; }

        /// <summary>
        /// Returns the type of the first device whose flags have IsSender; an empty list or a list
        /// with no flagged device yields DeviceType.None.
        /// </summary>
        public DeviceType SenderDeviceType => DeviceStatuses.Any() ? DeviceStatuses.FirstOrDefault(x => x.IsSender)?.DeviceType ?? DeviceType.None : DeviceType.None;

        public override void PublishMessage() => EventHub.Publish(this);

        public class DeviceStatus : ISlaveDeviceData
        {
            public DeviceStatus(uint deviceId,
                                DeviceType deviceType,
                                short majorSoftwareVersion,
                                short minorSoftwareVersion,
                                short modifierSoftwareVersion,
                                DeviceStatusFlag flags)
            {
                DeviceId = deviceId;
                DeviceType = deviceType;
                MajorSoftwareVersion = majorSoftwareVersion;
                MinorSoftwareVersion = minorSoftwareVersion;
                ModifierSoftwareVersoin = modifierSoftwareVersion;
                Flags = flags;
            }

            public DeviceStatusFlag Flags { get; set; }
            public bool HasCommunicationError => Flags.HasFlag(DeviceStatusFlag.CommmunicationError);
            public bool HasLowBattery => Flags.HasFlag(DeviceStatusFlag.LowBattery);
            public short MajorSoftwareVersion { get; set; }
            public short MinorSoftwareVersion { get; set; }
            public short ModifierSoftwareVersoin { get; set; }
            /// <summary>
            /// Built from major and minor only, leaving out the modifier; a negative major or minor
            /// makes System.Version throw.
            /// </summary>
            public System.Version Version => new System.Version(MajorSoftwareVersion, MinorSoftwareVersion);

            public string VersionString
            {
                get
                {
                    // A non-zero modifier is shown as the character with that code, so major 3,
                    // minor 2, modifier 97 gives "3.2.a", while a zero modifier gives "3.2".
                    var c = ModifierSoftwareVersoin != 0 ? ((char) ModifierSoftwareVersoin).ToString() : string.Empty;
                    if (!string.IsNullOrEmpty(c))
                    {
                        return $"{MajorSoftwareVersion}.{MinorSoftwareVersion}.{c}";
                    }

                    return $"{MajorSoftwareVersion}.{MinorSoftwareVersion}";
                }
            }

            public uint DeviceId { get; }
            public DeviceType DeviceType { get; set; }
            /// <summary>
            /// Unlike SlaveDevice in ClientDeviceRegistration, sender status here comes from the
            /// device's own flags byte.
            /// </summary>
            public bool IsSender => Flags.HasFlag(DeviceStatusFlag.IsSender);
        }
    }
}
