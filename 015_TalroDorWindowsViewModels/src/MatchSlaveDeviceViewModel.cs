/*
 * Holds one player's device state for a match. It copies device settings from a
 * SlaveDeviceViewModel and the player's identity and mode from a MatchHostDeviceViewModel, then
 * keeps ammo, CO2 magazine and shot counts current from incoming status reports. Most properties
 * are stored through the base view model's GetValue/SetValue, so updates raise change
 * notifications. The IR tactical report is matched to this device by DeviceId, while the periodic
 * status report only updates the shot count. The _magazineIn flag carries state between reports so
 * that removing a magazine pack is handled once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalroDor.Common.Enums;
using TalroDor.Windows.ViewModels.Enums;
using TalroDor.Windows.ViewModels.Interfaces;
using TalroDor.Windows.ViewModels.MatchEvents;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail;
using PelbeNo.IO.Ports.Zigbee.Hail.Messages;
using PelbeNo.Windows.ViewModels;
using SubType = PelbeNo.Common.Enums.SubType;
using PelbeNo.Common.Interfaces;

namespace TalroDor.Windows.ViewModels
{
    public class MatchSlaveDeviceViewModel: BaseViewModel<MatchSlaveDeviceViewModel>, ISlaveDevice, ICalnoNexPlayerData,
        IHeroBlastSlaveDevice
    {
        /// <summary>
        /// Copied from the host at construction; only CanShoot10Bit reads it.
        /// </summary>
        private readonly HostDevicePlayerMode _playerMode;
        /// <summary>
        /// Set by a report with a positive CO2MagazineAmount and cleared by the first later report
        /// without one.
        /// </summary>
        private bool _magazineIn;
        private byte _teamNumber;

        /// <summary>
        /// Initializes a new instance of the MatchSlaveDeviceViewModel class.
        /// </summary>
        public MatchSlaveDeviceViewModel(MatchHostDeviceViewModel matchHostDeviceViewModel, SlaveDeviceViewModel device, byte teamNumber)
        {
            // A new Guid for every instance, so two view models built for the same DeviceId still
            // have different Ids.
            Id = Guid.NewGuid();
            DeviceId = device.DeviceId;
            DeviceType = device.DeviceType;
            SubType = device.SubType;
            MaxAmmo = device.MaxAmmo;
            TeamDamage = device.TeamDamage;
            NormalDamage = device.NormalDamage;
            // The team comes from the constructor argument, not from the device.
            TeamNumber = teamNumber;
            ZigbeeAddress = matchHostDeviceViewModel.ZigbeeAddress;
            PlayerName = matchHostDeviceViewModel.PlayerName;
            _playerMode = matchHostDeviceViewModel.PlayerMode;
            ShotCount = device.ShotCount;
            HeroBlastDeviceModes = device.HeroBlastDeviceModes;
        }

        #region Properties

        public short AmmoLeft
        {
            get { return GetValue(c => c.AmmoLeft); }
            private set { SetValue(c => c.AmmoLeft, value); }
        }

        /// <summary>
        /// Passes true for every player mode other than Normal.
        /// </summary>
        public bool CanShoot10Bit => DeviceType.CanShoot10Bit(_playerMode != HostDevicePlayerMode.Normal);

        public short CO2MagazineAmount
        {
            get { return GetValue(c => c.CO2MagazineAmount); }
            set { SetValue(c => c.CO2MagazineAmount, value); }
        }

        public uint DeviceId
        {
            get { return GetValue(c => c.DeviceId); }
            private set { SetValue(c => c.DeviceId, value); }
        }

        public DeviceType DeviceType
        {
            get
            {
                var deviceType = GetValue(c => c.DeviceType);

                // A Firearm with the Reload subtype is reported as MagazineReload, while the
                // stored value stays Firearm. The getter reads SubType on each call, so the order
                // in which the constructor sets the two does not matter.
                if (deviceType == DeviceType.Firearm && SubType == SubType.Reload)
                {
                    return DeviceType.MagazineReload;
                }

                return deviceType;
            }
            // Also raises a change notification for MaxAmmo.
            private set { SetValue(c => c.DeviceType, value, c => c.MaxAmmo); }
        }
        public Guid Id
        {
            get { return GetValue(c => c.Id); }
            private set { SetValue(c => c.Id, value); }
        }
        public short MaxAmmo
        {
            get { return GetValue(c => c.MaxAmmo); }
            private set { SetValue(c => c.MaxAmmo, value); }
        }
        public short NormalDamage
        {
            get { return GetValue(c => c.NormalDamage); }
            set { SetValue(c => c.NormalDamage, value); }
        }
        public string PlayerName { get; set; }
        
        public short ShotCount
        {
            get { return GetValue(c => c.ShotCount); }
            private set { SetValue(c => c.ShotCount, value); }
        }
        public SubType SubType
        {
            get { return GetValue(c => c.SubType); }
            private set { SetValue(c => c.SubType, value); }
        }

        public short TeamDamage
        {
            get { return GetValue(c => c.TeamDamage); }
            set { SetValue(c => c.TeamDamage, value); }
        }

        public byte TeamNumber
        {
            get { return GetValue(c => c.TeamNumber); }
            set { SetValue(c => c.TeamNumber, value); }
        }

        public string ZigbeeAddress { get; set; }
        public short GunId { get; set; }
        public short Index { get; set; }

        #endregion

        public IEnumerable<HeroBlastDeviceMode> HeroBlastDeviceModes { get; private set; }


        public void UpdateDeviceStatus(MatchEventReportStatusIrTactical statusReport)
        {
            // Entries for other devices are ignored; if none matches DeviceId, nothing is updated.
            var deviceStatus = statusReport.MatchDeviceStatuses.FirstOrDefault(x => x.DeviceId == DeviceId);
            if (deviceStatus == null)
            {
                return;
            }

            // AmmoLeft is set first so that the subtraction uses the new ammo. For example, Ammo
            // 20 and CO2MagazineAmount 50 give AmmoLeft 20 and CO2MagazineAmount 30, while a
            // magazine of 10 would clamp to 0.
            if (deviceStatus.CO2MagazineAmount > 0)
            {
                AmmoLeft = deviceStatus.Ammo;
                CO2MagazineAmount = Math.Max((short) (deviceStatus.CO2MagazineAmount - AmmoLeft), (short) 0);
                _magazineIn = true;
            }
            else if (_magazineIn)
            {
                // Player must have just removed the magazine pack, so just restore the ammo and reset the flag
                _magazineIn = false;
                // This uses the old AmmoLeft, before the next line replaces it. For example,
                // CO2MagazineAmount 30, MaxAmmo 40 and AmmoLeft 25 give 30 - 40 + 25 = 15, and any
                // negative result clamps to 0.
                CO2MagazineAmount = (short) Math.Max(CO2MagazineAmount - MaxAmmo + AmmoLeft, 0);

                AmmoLeft = deviceStatus.Ammo;
            }

            // A negative shot count keeps the previous value.
            if (deviceStatus.ShotCount >= 0)
            {
                ShotCount = deviceStatus.ShotCount;
            }
        }

        public void UpdateDeviceStatus(ClientCalnoNexPeriodicStatus statusReport)
        {
            // A negative total keeps the previous ShotCount.
            if (statusReport.TotalShotCount >= 0)
            {
                ShotCount = statusReport.TotalShotCount;
            }
        }
    }
}
