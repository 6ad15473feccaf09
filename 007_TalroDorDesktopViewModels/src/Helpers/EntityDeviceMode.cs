/*
 * Device record built from a slave device view model plus an explicit device type and subtype,
 * implementing the player-data and device-data interfaces. Team number, Zigbee address and player
 * name are copied at construction; damage, gun id and index stay settable afterwards.
 */
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.Zigbee.Hail;

namespace TalroDor.Desktop.ViewModels.Helpers
{
    public class EntityDeviceMode : ICalnoNexPlayerData, IDeviceData
    {
        public EntityDeviceMode(SlaveDeviceViewModel slaveDeviceViewModel, DeviceType deviceType, SubType subType)
        {
            DeviceType = deviceType;
            SubType = subType;
            TeamNumber = slaveDeviceViewModel.TeamNumber;
            ZigbeeAddress = slaveDeviceViewModel.ZigbeeAddress;
            PlayerName = slaveDeviceViewModel.PlayerName;
        }

        /// <summary>
        /// DeviceId is never assigned here, so it stays 0.
        /// </summary>
        public uint DeviceId { get; private set; }
        public DeviceType DeviceType { get; private set; }
        public SubType SubType { get; private set; }
        public byte TeamNumber { get; private set; }
        public short NormalDamage { get; set; }
        public short TeamDamage { get; set; }
        public string ZigbeeAddress { get; private set; }
        public string PlayerName { get; private set; }
        public short GunId { get; set; }
        public short Index { get; set; }
    }
}
