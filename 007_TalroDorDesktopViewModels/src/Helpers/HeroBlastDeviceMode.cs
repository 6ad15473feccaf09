/*
 * Carries one player device's data in the shape of ICalnoNexPlayerData and IDeviceData. DeviceType
 * is always Player. Team number, Zigbee address and player name are copied from the slave device
 * view model when the object is built. The given sub type is stored as is. Damage values, gun ID
 * and index are left for callers to set afterwards.
 */
using PelbeNo.IO.Ports.Zigbee.Hail;

namespace TalroDor.Desktop.ViewModels.Helpers
{
    public class HeroBlastDeviceMode : ICalnoNexPlayerData, IDeviceData
    {
        public HeroBlastDeviceMode(SlaveDeviceViewModel slaveDeviceViewModel, PelbeNo.Common.Enums.SubType subType)
        {
            DeviceType = PelbeNo.Common.Enums.DeviceType.Player;
            SubType = subType;
            TeamNumber = slaveDeviceViewModel.TeamNumber;
            ZigbeeAddress = slaveDeviceViewModel.ZigbeeAddress;
            PlayerName = slaveDeviceViewModel.PlayerName;
        }

        public uint DeviceId { get; private set; }
        public PelbeNo.Common.Enums.DeviceType DeviceType { get; private set; }
        public PelbeNo.Common.Enums.SubType SubType { get; private set; }
        public byte TeamNumber { get; private set; }
        public short NormalDamage { get; set; }
        public short TeamDamage { get; set; }

        public string ZigbeeAddress { get; private set; }
        public string PlayerName { get; private set; }
        public short GunId { get; set; }
        public short Index { get; set; }
    }
}
