/*
 * Reads and writes a device's ammo alarm threshold over the serial port service. Request asks the
 * device only for the listed pistol types. WriteThread sends the current AmmoRemainingBeeper and
 * records success or failure in SettingStatus.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using TalroDor.Desktop.ViewModels.Helpers;
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.Services;
using PelbeNo.IO.Ports.UsbDevice.Messages;
using PelbeNo.Windows.Enums;

namespace TalroDor.Desktop.ViewModels
{
    public class AmmoRemainingBeeperDeviceSettingViewModel : BaseDeviceSettingViewModel
    {
        private const int MaxAmmoRemainingBeeper = 254;
        private readonly DeviceType[] _gammingDeviceTypes = {DeviceType.GamingPistol, DeviceType.JungleTagPistol, DeviceType.LtgPistol,
                                                             DeviceType.BattleTagPistol};

        public AmmoRemainingBeeperDeviceSettingViewModel(ISerialPortService serialPortService) : base(serialPortService)
        {
        }

        public byte AmmoRemainingBeeper
        {
            get => GetValue<AmmoRemainingBeeperDeviceSettingViewModel, byte>(c => c.AmmoRemainingBeeper);
            set
            {
                // Caps input at 254, so 255, the only larger byte, is stored as 254.
                if (value > MaxAmmoRemainingBeeper)
                    value = MaxAmmoRemainingBeeper;

                // An unchanged value returns early, so WriteIfToggledStatusToProcessing is reached
                // only on a real change.
                if (GetValue<AmmoRemainingBeeperDeviceSettingViewModel, byte>(x => x.AmmoRemainingBeeper) == value)
                    return;

                SetValue<AmmoRemainingBeeperDeviceSettingViewModel, byte>(c => c.AmmoRemainingBeeper, value);
                WriteIfToggledStatusToProcessing();
            }
        }

        public bool IsGamingPistol => _gammingDeviceTypes.Contains(SerialPortService.DeviceType);

        public override void Request()
        {
            if (!IsGamingPistol)
            {
                // Other device types are not queried and are marked Set at once.
                SettingStatus = SettingStatus.Set;
            }
            else
            {
                var clientAlarmAmmoResponse = SerialPortService.SendServerRequestAlarmAmmo();
                // A null reply leaves the value and SettingStatus as they were.
                if (clientAlarmAmmoResponse == null)
                    return;
                // Goes through the setter, so a reply of 255 becomes 254 and a differing value
                // also reaches WriteIfToggledStatusToProcessing.
                AmmoRemainingBeeper = clientAlarmAmmoResponse.AlarmAmmo;
            }
        }

        protected override void WriteThread(object state)
        {
            bool success = SerialPortService.SendServerAmmoAlarm(AmmoRemainingBeeper);

            SettingStatus = success ? SettingStatus.Set : SettingStatus.SetFailed;
        }
    }
}
