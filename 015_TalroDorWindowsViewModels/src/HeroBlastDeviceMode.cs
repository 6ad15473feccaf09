/*
 * Player data for one slave device, exposed as ICalnoNexPlayerData with the type fixed to
 * CalnoNexPlayer. The team, ZigbeeAddress and name are copied from the slave view model at
 * construction. Damage, gun id and index stay settable.
 */
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.Zigbee.Hail;

namespace TalroDor.Windows.ViewModels
{
	public class HeroBlastDeviceMode : ICalnoNexPlayerData
    {
        public HeroBlastDeviceMode(SlaveDeviceViewModel slaveDeviceViewModel, SubType subType, short deviceId)
        {
            // Unchecked conversion keeps the bit pattern, so -1 becomes 4294967295 while
            // non-negative ids stay the same.
            DeviceId = unchecked((uint)deviceId);
            DeviceType = DeviceType.CalnoNexPlayer;
            SubType = subType;
            TeamNumber = slaveDeviceViewModel.TeamNumber;
            ZigbeeAddress = slaveDeviceViewModel.ZigbeeAddress;
            PlayerName = slaveDeviceViewModel.PlayerName;
        }

        #region Properties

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
        
        #endregion
    }
}
