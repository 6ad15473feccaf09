/*
 * Wraps one slave device for the length of a match, copying identity, damage and ammo settings
 * from a SlaveDeviceViewModel and player, address and ammo capacity from the host device's view
 * model at construction. Status reports come in through UpdateDeviceStatus, which keeps the latest
 * entry for this device. The ammo properties read from that entry once it exists and fall back to
 * role-based defaults before it. Shot counts are split around reloads:
 * UpdateReloadShotsFiredBefore folds the running total into the before-reload part, and later
 * reports overwrite the after-reload part. ToMatchSlaveDevice copies current values into a data
 * entity.
 */
using TalroDor.Common.Interfaces;
using TalroDor.Desktop.ViewModels.Helpers;
using TalroDor.Desktop.ViewModels.Interfaces;
using TalroDor.Desktop.ViewModels.MatchEvents;
using TalroDor.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Attributes;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Interfaces;
using PelbeNo.IO.Ports.Zigbee.Hail;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
    public class MatchSlaveDeviceViewModel : BaseViewModel<MatchSlaveDeviceViewModel>, ISlaveDevice, ICalnoNexPlayerData, IHeroBlastSlaveDevice, IInvictusSlaveDevice, IShotgunSlaveDevice
    {
        readonly HostDevicePlayerMode _playerMode;
        #region Ctor
        public MatchSlaveDeviceViewModel(MatchHostDeviceViewModel matchHostDeviceViewModel, SlaveDeviceViewModel device, Byte teamNumber)
        {
            Id = Guid.NewGuid();
            DeviceId = device.DeviceId;
            GunId = device.GunId;
            DeviceType = device.DeviceType;
            SubType = device.SubType;
            MaxAmmo = device.MaxAmmo;
            TeamDamage = device.TeamDamage;
            NormalDamage = device.NormalDamage;
            TeamNumber = teamNumber;


            ZigbeeAddress = matchHostDeviceViewModel.ZigbeeAddress;
            PlayerName = matchHostDeviceViewModel.PlayerName;
            RoleMaxAmmo = matchHostDeviceViewModel.RoleMaxAmmo;
            // The magazine size is looked up for the host's device type, not this device's, and
            // stored as a byte.
            HostDeviceDbMagCapacity = matchHostDeviceViewModel.GetMagazineSize(matchHostDeviceViewModel.DeviceType);
            _playerMode = matchHostDeviceViewModel.PlayerMode;
            HeroBlastDeviceModes = device.HeroBlastDeviceModes;
            InvictusDeviceModes = device.InvictusDeviceModes;
            ShotgunDeviceModes = device.ShotgunDeviceModes;
            CanShoot = device.CanShoot;
            Index = device.Index;
        }
        #endregion

        #region Properties
        public bool CanShoot
        {
            get { return GetValue<Boolean>(c => CanShoot); }
            set { SetValue(c => c.CanShoot, value); }
        }

        /// <summary>
        /// Before any status arrives, a device type carrying GameInfoV2Support, other than
        /// IRHandGun, reports a full magazine from the host's magazine size, and any other type
        /// reports 0. Once a status is set, its Ammo value is used instead.
        /// </summary>
        public short AmmoLeft
        {
            get
            {
                if (LastMatchDeviceStatus != null)
                    return LastMatchDeviceStatus.Ammo;
                if (DeviceType.HasAttribute(typeof(GameInfoV2Support)) && DeviceType != DeviceType.IRHandGun)
                {
                    return HostDeviceDbMagCapacity;
                }

                return 0;
            }
        }

        /// <summary>
        /// Uses the same fallback rule as AmmoLeft, but with RoleMaxAmmo. With a status, the CO2
        /// magazine amount is clamped to at least -1, so -5 reads as -1 and 3 stays 3.
        /// </summary>
        public short TotalAmmoLeft => (LastMatchDeviceStatus == null) ? ((DeviceType.HasAttribute(typeof(GameInfoV2Support))) && DeviceType != DeviceType.IRHandGun ? RoleMaxAmmo : (short)0) : Math.Max((short)-1, LastMatchDeviceStatus.CO2MagazineAmount);

        public UInt32 DeviceId
        {
            get { return GetValue<UInt32>(c => c.DeviceId); }
            private set { SetValue(c => c.DeviceId, value); }
        }

        public DeviceType DeviceType
        {
            get
            {
                var deviceType = GetValue<DeviceType>(c => c.DeviceType);
                // An OtherReceiver with the ToyBlast4v4Air subtype reads as NonDashedInvictusAir.
                // The stored value is unchanged, but every reader, including ToMatchSlaveDevice,
                // sees the mapped type.
                if (deviceType == DeviceType.OtherReceiver && SubType == SubType.ToyBlast4v4Air)
                    return DeviceType.NonDashedInvictusAir;
                return deviceType;
            }

            private set { SetValue(c => c.DeviceType, value, c => c.MaxAmmo); }
        }

        public Guid Id
        {
            get { return GetValue<Guid>(c => c.Id); }
            private set { SetValue(c => c.Id, value); }
        }

        public short MaxAmmo
        {
            get { return GetValue<short>(c => c.MaxAmmo); }
            private set { this.SetValue(c => c.MaxAmmo, value); }
        }

        public short NormalDamage
        {
            get { return GetValue<short>(c => c.NormalDamage); }
            set { SetValue(c => c.NormalDamage, value); }
        }

        public String PlayerName { get; set; }

        public short ShotCountBeforeReload { get; set; }
        public short ShotCountAfterReload { get; set; }
        /// <summary>
        /// Total shots across reloads, for example 12 before the reload and 5 after gives 17.
        /// </summary>
        public short ShotCount => (short)(ShotCountBeforeReload + ShotCountAfterReload);

        public SubType SubType
        {
            get { return GetValue<SubType>(c => c.SubType); }
            private set { SetValue(c => c.SubType, value); }
        }

        public short TeamDamage
        {
            get { return GetValue<short>(c => c.TeamDamage); }
            set { SetValue(c => c.TeamDamage, value); }
        }

        public byte TeamNumber
        {
            get { return GetValue<Byte>(c => c.TeamNumber); }
            set { SetValue(c => c.TeamNumber, value); }
        }

        public String ZigbeeAddress { get; set; }

        public IEnumerable<EntityDeviceMode> HeroBlastDeviceModes { get; private set; }

        public IEnumerable<EntityDeviceMode> InvictusDeviceModes { get; private set; }

        public IEnumerable<EntityDeviceMode> ShotgunDeviceModes { get; private set; }

        public Int16 GunId { get; set; }

        public Int16 Index { get; set; }

        private short RoleMaxAmmo { get; set; }

        private Byte HostDeviceDbMagCapacity { get; set; }

        public IMatchDeviceStatus LastMatchDeviceStatus
        {
            get
            {
                return GetValue<IMatchDeviceStatus>(c => LastMatchDeviceStatus);
            }

            set
            {
                // AmmoLeft is passed along to SetValue because its value is computed from this
                // status.
                SetValue(c => LastMatchDeviceStatus, value, x => x.AmmoLeft);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Uses the first status entry whose DeviceId matches. A report with no such entry leaves
        /// all state untouched. A ShotCount of 0 keeps the previous after-reload count, because
        /// only positive counts overwrite it.
        /// </summary>
        public void UpdateDeviceStatus(MatchEventReportStatusIrTactical statusReport)
        {
            var matchDeviceStatus = statusReport.MatchDeviceStatuses.FirstOrDefault(x => x.DeviceId == DeviceId);
            if (matchDeviceStatus != null)
            {
                LastMatchDeviceStatus = matchDeviceStatus;

                if (matchDeviceStatus.ShotCount > 0)
                    ShotCountAfterReload = matchDeviceStatus.ShotCount;
            }

        }

        /// <summary>
        /// Copies only identity, ammo limit, damage, types and the combined shot count. Live ammo,
        /// team, player name and address are not included.
        /// </summary>
        public MatchSlaveDevice ToMatchSlaveDevice()
        {
            var dbSlaveDevice = new MatchSlaveDevice
            {
                Id = Id,
                MaxAmmo = MaxAmmo,
                NormalDamage = NormalDamage,
                ShotCount = ShotCount,
                TeamDamage = TeamDamage,
                SubType = SubType,
                DeviceType = DeviceType
            };
            return dbSlaveDevice;
        }
        /// <summary>
        /// Call this at reload. For example, 10 before and 6 after becomes 16 before and 0 after,
        /// so ShotCount stays 16 and later reports count from the reload.
        /// </summary>
        public void UpdateReloadShotsFiredBefore()
        {
            ShotCountBeforeReload = ShotCount;
            ShotCountAfterReload = 0;
        }
        #endregion
    }
}
