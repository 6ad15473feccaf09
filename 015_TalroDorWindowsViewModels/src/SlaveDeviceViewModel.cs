/*
 * Models one peripheral attached to a host device as a bindable view model, storing its values
 * through the base class GetValue/SetValue pair. Several values are live reads of the host: team
 * number, the player mode that decides shooting ability, and the vest-test type remapping.
 * UpdateDamage pulls ammo and damage figures from DamageUtility for the current type, subtype and
 * host mode, applies the difficulty halving, and repeats this for each HeroBlast mode added
 * through AddHeroBlastDeviceMode. The host must be non-null and have a Role, because construction
 * and most getters read through it.
 */
using TalroDor.Windows.ViewModels.Extensions;
using TalroDor.Windows.ViewModels.Interfaces;
using System;
using System.Collections.Generic;
using System.Windows;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail;
using PelbeNo.Windows.ViewModels;
using TalroDor.Common;
using TalroDor.Windows.ViewModels.Enums;
using TalroDor.Common.Enums;
using System.Collections;
using PelbeNo.Common.Interfaces;
using TalroDor.Common.Helpers;

namespace TalroDor.Windows.ViewModels
{
    public class SlaveDeviceViewModel : BaseViewModel<SlaveDeviceViewModel>, ISlaveDevice, ICalnoNexPlayerData, IDeviceData, IHeroBlastSlaveDevice {
        /// <summary>
        /// Chains to the other constructor first, then sets the id and clears the three combat
        /// values, which that constructor leaves untouched.
        /// </summary>
        public SlaveDeviceViewModel(HostDeviceViewModel hostDevice, uint deviceId, DeviceType deviceType, SubType subType) : this(hostDevice, deviceType, subType)
        {
            this.DeviceId = deviceId;

            this.MaxAmmo = 0;
            this.NormalDamage = 0;
            this.TeamDamage = 0;
        }

        /// <summary>
        /// Each instance gets a fresh Guid. The player name and Zigbee address are read from the
        /// host only here, while TeamNumber and the player mode are read from the host on every
        /// access.
        /// </summary>
        public SlaveDeviceViewModel(HostDeviceViewModel hostDevice, DeviceType deviceType, SubType subType)
        {
            this.Id = Guid.NewGuid();
            this.HostDevice = hostDevice;
            this.DeviceType = deviceType;
            this.SubType = subType;
            this.PlayerName = hostDevice.PlayerName;
            this.ZigbeeAddress = hostDevice.ZigbeeAddress;
        }

        /// <summary>
        /// The flag passed is true for any host player mode other than Normal, such as Zombie or a
        /// medic mode.
        /// </summary>
        public bool CanShoot
        {
            get 
            {
                return DeviceType.CanShoot(HostDevicePlayerMode != HostDevicePlayerMode.Normal);
            }
        }

        public bool CanShoot10Bit
        {
            get 
            {
                return DeviceType.CanShoot10Bit(HostDevicePlayerMode != HostDevicePlayerMode.Normal);
            }
        }

        /// <summary>
        /// Reads HostDevice.Role on each call, so a change to the host's role shows up at once in
        /// CanShoot, DeviceType and UpdateDamage.
        /// </summary>
        private HostDevicePlayerMode HostDevicePlayerMode
        {
            get
            {
                return this.HostDevice.Role.PlayerMode;
            }
        }

        public HostDeviceViewModel HostDevice { get; set; }

        /// <summary>
        /// Filled only by AddHeroBlastDeviceMode and exposed read-only as an enumeration;
        /// UpdateDamage walks it only when the device is a HeroBlast.
        /// </summary>
        private readonly List<HeroBlastDeviceMode> _heroBlastDeviceModes = new List<HeroBlastDeviceMode>();
        public IEnumerable<HeroBlastDeviceMode> HeroBlastDeviceModes
        {
            get
            {
                return _heroBlastDeviceModes;
            }
        }

        public string PlayerName
        {
            get
            {
                return GetValue(c => c.PlayerName);
            }
            set
            {
                SetValue(c => c.PlayerName, value);
            }
        }

        /// <summary>
        /// No backing store; always the host's current team.
        /// </summary>
        public byte TeamNumber
        {
            get
            {
                return this.HostDevice.TeamNumber;
            }
        }

        public string ZigbeeAddress
        {
            get
            {
                return GetValue(c => c.ZigbeeAddress);
            }
            set
            {
                SetValue(c => c.ZigbeeAddress, value);
            }
        }

        public uint DeviceId
        {
            get
            {
                return GetValue(c => c.DeviceId);
            }
            set
            {
                SetValue(c => c.DeviceId, value);
            }
        }

        public short GunId { get; set; }

        public short Index { get; set; }

        /// <summary>
        /// The getter can differ from what was set: a stored VestTest or VestTestV2 reads back as
        /// ZombieVestTest when the host is in Zombie mode, and as MedicVestTest in either medic
        /// mode. Otherwise the stored value is returned.
        /// </summary>
        public DeviceType DeviceType
        {
            get
            {
                var result = GetValue(c => c.DeviceType);

                if (result == DeviceType.VestTest || result == DeviceType.VestTestV2)
                {
                    if (this.HostDevicePlayerMode == HostDevicePlayerMode.Zombie)
                        return DeviceType.ZombieVestTest;

                    if (this.HostDevicePlayerMode == HostDevicePlayerMode.MedicRespawnAll || this.HostDevicePlayerMode == HostDevicePlayerMode.MedicRespawnTeam)
                        return DeviceType.MedicVestTest;
                }

                return result;
            }
            set
            {
                // Stores the raw type. The remapping above is applied on each read, so setting
                // VestTest while the host is Zombie still stores VestTest.
                SetValue(c => c.DeviceType, value);
            }
        }

        public Guid Id
        {
            get
            {
                return GetValue(c => c.Id);
            }
            set
            {
                SetValue(c => c.Id, value);
            }
        }

        public short MaxAmmo
        {
            get
            {
                return GetValue(c => c.MaxAmmo);
            }
            set
            {
                SetValue(c => c.MaxAmmo, value);
            }
        }

        public short NormalDamage
        {
            get
            {
                return GetValue(c => c.NormalDamage);
            }
            set
            {
                SetValue(c => c.NormalDamage, value);
            }
        }

        public short ShotCount
        {
            get
            {
                return GetValue(c => c.ShotCount);
            }
            set
            {
                SetValue(c => c.ShotCount, value);
            }
        }

        public SubType SubType
        {
            get
            {
                return GetValue(c => c.SubType);
            }
            set
            {
                SetValue(c => c.SubType, value);
            }
        }

        public short TeamDamage
        {
            get
            {
                return GetValue(c => c.TeamDamage);
            }
            set
            {
                SetValue(c => c.TeamDamage, value);
            }
        }

        /// <summary>
        /// Uses the DeviceType getter, so a remapped vest-test type is what DamageUtility sees.
        /// MaxAmmo is not affected by difficulty; only the two damage values are adjusted.
        /// </summary>
        public void UpdateDamage(bool friendlyFire, DifficultyFlag difficultyFlag)
        {
            MaxAmmo = DamageUtility.GetAmmoCapacity(DeviceType, SubType);
            NormalDamage = AdjustDamageForDifficulty(DamageUtility.GetNormalDamage(DeviceType, SubType, HostDevicePlayerMode), difficultyFlag);
            TeamDamage = AdjustDamageForDifficulty(DamageUtility.GetTeamDamage(DeviceType, SubType, HostDevicePlayerMode, friendlyFire), difficultyFlag);

            // Each HeroBlast mode keeps its own subtype, but it shares this device's type and host
            // mode when its damages are recomputed.
            if (DeviceType == DeviceType.HeroBlast)
            {
                foreach (var heroBlastSlaveDevice in HeroBlastDeviceModes)
                {
                    heroBlastSlaveDevice.NormalDamage = AdjustDamageForDifficulty(DamageUtility.GetNormalDamage(DeviceType, heroBlastSlaveDevice.SubType, HostDevicePlayerMode), difficultyFlag);
                    heroBlastSlaveDevice.TeamDamage = AdjustDamageForDifficulty(DamageUtility.GetTeamDamage(DeviceType, heroBlastSlaveDevice.SubType, HostDevicePlayerMode, friendlyFire), difficultyFlag);
                }
            }
        }

        /// <summary>
        /// With MedDiff set, damage is halved and rounded up: 5 gives 2.5 and then 3, 4 gives 2, 1
        /// gives 1, and 0 stays 0. Without the flag, the value passes through unchanged.
        /// </summary>
        private short AdjustDamageForDifficulty(short damage, DifficultyFlag difficultyFlag)
        {
            if (!difficultyFlag.HasFlag(DifficultyFlag.MedDiff))
                return damage;

            return (short)Math.Ceiling(damage / 2.0);
        }

        /// <summary>
        /// Appends without checking for duplicates, so calling it twice with the same subtype
        /// yields two modes, and both are updated by UpdateDamage.
        /// </summary>
        public void AddHeroBlastDeviceMode(SubType subType, short deviceId)
        {
            var heroBlastDeviceMode = new HeroBlastDeviceMode(this, subType, deviceId);
            this._heroBlastDeviceModes.Add(heroBlastDeviceMode);
        }
    }
}
