/*
 * Models one device attached to a host device: observable settings (name, address, id, ammo,
 * damage) live in the GetValue/SetValue store, and the reported device type is derived from the
 * role player mode of the host. For the HeroBlast, Invictus and Shotgun types it also keeps lists
 * of EntityDeviceMode entries, one per firing mode. AddDeviceModes or Clone must fill these lists
 * before GunId or Index is set, because those setters write into fixed list positions.
 * UpdateDamage recalculates ammo and damage through DamageUtility, halves damage on Easy, and
 * pushes the result into the matching mode entries. GetDeviceData and ToMatchSlaveDevice hand this
 * state on to other code.
 */
using TalroDor.Common;
using TalroDor.Common.Helpers;
using TalroDor.Data;
using TalroDor.Desktop.ViewModels.Interfaces;
using TalroDor.Web.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Interfaces;
using PelbeNo.IO.Ports.Zigbee.Hail;
using PelbeNo.Windows.ViewModels;
using PelbeNo.Web.Common;

namespace TalroDor.Desktop.ViewModels.Helpers
{
	public class SlaveDeviceViewModel : BaseViewModel<SlaveDeviceViewModel>, ISlaveDevice, ICalnoNexPlayerData, IDeviceData, IHeroBlastSlaveDevice, IInvictusSlaveDevice, IShotgunSlaveDevice
	{

		#region Private Fields

		/// <summary>
		/// Filled only by the Add*DeviceMode methods, which do no duplicate check. When DeviceType
		/// matches, the GunId and Index setters assume at least four HeroBlast or Invictus entries,
		/// or two Shotgun entries.
		/// </summary>
		private readonly List<EntityDeviceMode> _heroBlastDeviceModes = new List<EntityDeviceMode>();
		private readonly List<EntityDeviceMode> _invictusDeviceModes = new List<EntityDeviceMode>();
		private readonly List<EntityDeviceMode> _shotgunDeviceModes = new List<EntityDeviceMode>();
		/// <summary>
		/// Held outside the GetValue/SetValue store, so their setters can copy each new value into
		/// the mode entries.
		/// </summary>
		private short _gunId;
		private short _index;
		#endregion

		#region Constructors

		/// <summary>
		/// Each overload taking a deviceId also zeroes ammo and both damages. Every chain ends in
		/// the private constructor, which assigns a fresh Id.
		/// </summary>
		public SlaveDeviceViewModel(HostDeviceViewModel hostDevice, uint deviceId, DeviceType deviceType, SubType subType) : this(hostDevice, deviceType, subType)
		{
			DeviceId = deviceId;
			MaxAmmo = 0;
			NormalDamage = 0;
			TeamDamage = 0;
		}

		public SlaveDeviceViewModel(HostDeviceViewModel hostDevice, uint deviceId, DeviceType deviceType) : this(hostDevice, deviceType)
		{
			DeviceId = deviceId;
			MaxAmmo = 0;
			NormalDamage = 0;
			TeamDamage = 0;
		}

		public SlaveDeviceViewModel(HostDeviceViewModel hostDevice, DeviceType deviceType, SubType subType) : this(hostDevice, deviceType)
		{
			SubType = subType;
		}
		/// <summary>
		/// PlayerName and ZigbeeAddress are copied from the host once, at construction, and are not
		/// re-read later. hostDevice is dereferenced here, so it must not be null.
		/// </summary>
		public SlaveDeviceViewModel(HostDeviceViewModel hostDevice, DeviceType deviceType) : this()
		{
			HostDevice = hostDevice;
			DeviceType = deviceType;
			PlayerName = hostDevice.PlayerName;
			ZigbeeAddress = hostDevice.ZigbeeAddress;
		}



		/// <summary>
		/// Initializes a new instance of <see cref="SlaveDeviceViewModel"/>
		/// </summary>
		private SlaveDeviceViewModel()
		{
			Id = Guid.NewGuid();
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Passes true only when the host has a role with a known player mode.
		/// </summary>
		public bool CanShoot => DeviceType.CanShoot(HostDevicePlayerMode != HostDevicePlayerMode.Unknown);
		/// <summary>
		/// Falls back to Unknown when there is no host or the host has no role. Several getters
		/// below depend on this.
		/// </summary>
		private HostDevicePlayerMode HostDevicePlayerMode => HostDevice == null || HostDevice.Role == null ? HostDevicePlayerMode.Unknown : HostDevice.Role.PlayerMode;

		/// <summary>
		/// <see cref="HostDeviceViewModel"/>
		/// </summary>
		public HostDeviceViewModel HostDevice { get; set; }

		public IEnumerable<EntityDeviceMode> HeroBlastDeviceModes => _heroBlastDeviceModes;
		public IEnumerable<EntityDeviceMode> InvictusDeviceModes => _invictusDeviceModes;
		public IEnumerable<EntityDeviceMode> ShotgunDeviceModes => _shotgunDeviceModes;


		/// <summary>
		/// Gets or sets the DeviceName
		/// </summary>
		public string DeviceName
		{
			get { return GetValue(c => DeviceName); }
			set { SetValue(c => DeviceName, value); }
		}

		/// <summary>
		/// Gets or sets the PlayerName
		/// </summary>
		public string PlayerName
		{
			get { return GetValue(c => PlayerName); }
			set
			{
				SetValue(c => PlayerName, value);
			}
		}

		public byte TeamNumber
		{
			// Reads the team from the host on every call, without a null check. HostDevice must be
			// set before this is read.
			get { return HostDevice.GetTeamNumber(); }
		}

		/// <summary>
		/// Gets or sets the ZigbeeAddress
		/// </summary>
		public string ZigbeeAddress
		{
			get { return GetValue(c => ZigbeeAddress); }
			set { SetValue(c => ZigbeeAddress, value); }
		}

		/// <summary>
		/// Gets or sets the DeviceId
		/// </summary>
		public uint DeviceId
		{
			get { return GetValue(c => DeviceId); }
			set { SetValue(c => DeviceId, value); }
		}

		/// <summary>
		/// Gets or sets the DeviceType
		/// </summary>
		public DeviceType DeviceType
		{
			get
			{
				// The stored type is remapped from the host mode. For example, stored Entity or
				// FittedEntity with a Bravo host reports EntityBravo, and with an Observer or
				// Alpha host reports EntityAlpha. Any other mode returns the stored value
				// unchanged.
				var deviceType = GetValue(c => DeviceType);
				if (deviceType == DeviceType.Entity || deviceType == DeviceType.FittedEntity)
				{
					if (HostDevicePlayerMode == HostDevicePlayerMode.Bravo)
					{
						return DeviceType.EntityBravo;
					}
					else if (HostDevicePlayerMode == HostDevicePlayerMode.Observer || HostDevicePlayerMode == HostDevicePlayerMode.Alpha)
					{
						return DeviceType.EntityAlpha;
					}
				}
				return deviceType;
			}
			set { SetValue(c => DeviceType, value); }
		}

		/// <summary>
		/// Returns the stored type without the player-mode remapping done by DeviceType.
		/// </summary>
		public DeviceType ActualDeviceType => GetValue(x => x.DeviceType);

		/// <summary>
		/// Uses the remapped DeviceType, so the Entity and FittedEntity branches can only match
		/// when the host mode is not Bravo, Alpha or Observer. In that case the device counts as a
		/// zombie if either damage is above zero.
		/// </summary>
		public bool IsZombie => DeviceType == DeviceType.EntityBravo ||
				(DeviceType == DeviceType.Entity && (NormalDamage > 0 || TeamDamage > 0)) ||
				(DeviceType == DeviceType.FittedEntity && (NormalDamage > 0 || TeamDamage > 0));

		/// <summary>
		/// Negating a chain of inequalities makes this true when the type is any of the listed
		/// types, when IsZombie is true, or when the type is GrenadeLauncher.
		/// </summary>
		public bool IsShooter => !(DeviceType != DeviceType.HeroBlast &&
				DeviceType != DeviceType.RocketPack &&
				DeviceType != DeviceType.Carbine &&
				DeviceType != DeviceType.TurretPod &&
				DeviceType != DeviceType.AutomaticCarbine &&
				DeviceType != DeviceType.AutomaticPistol &&
				DeviceType != DeviceType.RailGun &&
				DeviceType != DeviceType.Pistol &&
				DeviceType != DeviceType.CommanderTurret &&
				!IsZombie &&
				DeviceType != DeviceType.RespawnPod &&
				DeviceType != DeviceType.Invictus &&
				DeviceType != DeviceType.Shotgun) ||
				DeviceType == DeviceType.GrenadeLauncher;

		/// <summary>
		/// Gets or sets the Id
		/// </summary>
		public Guid Id
		{
			get { return GetValue(c => Id); }
			set { SetValue(c => Id, value); }
		}

		/// <summary>
		/// Gets or sets the MaxAmmo
		/// </summary>
		public short MaxAmmo
		{
			get { return GetValue(c => MaxAmmo); }
			set { SetValue(c => MaxAmmo, value); }
		}

		/// <summary>
		/// Gets or sets the NormalDamage
		/// </summary>
		public short NormalDamage
		{
			get { return GetValue(c => NormalDamage); }
			set { SetValue(c => NormalDamage, value); }
		}

		/// <summary>
		/// Gets or sets the ShotCount
		/// </summary>
		public short ShotCount
		{
			get { return GetValue(c => ShotCount); }
			set { SetValue(c => ShotCount, value); }
		}

		/// <summary>
		/// Gets or sets the SubType
		/// </summary>
		public SubType SubType
		{
			get { return GetValue(c => SubType); }
			set { SetValue(c => SubType, value); }
		}

		/// <summary>
		/// Gets or sets the TeamDamage
		/// </summary>
		public short TeamDamage
		{
			get { return GetValue(c => TeamDamage); }
			set { SetValue(c => TeamDamage, value); }
		}

		public string ToolTipDisplay
		{
			get { return GetValue(c => ToolTipDisplay); }
			set { SetValue(c => ToolTipDisplay, value); }
		}

		public bool HasCommunicationError
		{
			get { return GetValue(c => HasCommunicationError); }
			set { SetValue(c => HasCommunicationError, value); }
		}

		public bool HasLowBattery
		{
			get { return GetValue(c => HasLowBattery); }
			set { SetValue(c => HasLowBattery, value); }
		}

		/// <summary>
		/// Setting GunId spreads consecutive ids over the mode entries: entry i gets GunId + i, and
		/// each entry gets the current Index. For example, HeroBlast with GunId 10 gives 10, 11,
		/// 12, 13. A Shotgun gets two ids.
		/// </summary>
		public short GunId
		{
			get { return _gunId; }
			set
			{
				_gunId = value;
				UpdateHeroBlastModes();
				UpdateInvictusModes();
				UpdateShotgunModes();
			}
		}

		/// <summary>
		/// Index is copied unchanged into every mode entry of the current type. The same update
		/// runs for it as for GunId.
		/// </summary>
		public short Index
		{
			get { return _index; }
			set
			{
				_index = value;
				UpdateHeroBlastModes();
				UpdateInvictusModes();
				UpdateShotgunModes();
			}
		}

		public bool IsLiveGameAssignmentSlot
		{
			get { return GetValue(c => IsLiveGameAssignmentSlot); }
			set { SetValue(c => IsLiveGameAssignmentSlot, value); }
		}

		/// <summary>
		/// Returns this, so calls can be chained. Ammo and damage are looked up from the remapped
		/// DeviceType, the SubType and the host mode, and both damages go through the Easy
		/// adjustment.
		/// </summary>
		public SlaveDeviceViewModel UpdateDamage(bool friendlyFire, DifficultyFlag difficultyFlag, bool wipeOutGunId = true)
		{
			// Resetting GunId also resets the ids of the mode entries, to 0 through 3 for
			// four-mode types.
			if (wipeOutGunId) GunId = 0;
			MaxAmmo = DamageUtility.GetAmmoCapacity(DeviceType, SubType);
			NormalDamage = AdjustDamageForDifficulty(DamageUtility.GetNormalDamage(DeviceType, SubType, HostDevicePlayerMode), difficultyFlag);
			TeamDamage = AdjustDamageForDifficulty(DamageUtility.GetTeamDamage(DeviceType, SubType, HostDevicePlayerMode, friendlyFire), difficultyFlag);

			if (DeviceType == DeviceType.HeroBlast || DeviceType == DeviceType.Invictus || DeviceType == DeviceType.Shotgun)
			{
				// Only entries whose DeviceType equals the current type are changed. Each entry is
				// priced by its own SubType, not by the SubType of this device.
				foreach (var heroBlastMode in _heroBlastDeviceModes.Union(_invictusDeviceModes).Union(_shotgunDeviceModes).Where(x => x.DeviceType == DeviceType))
				{
					heroBlastMode.NormalDamage = AdjustDamageForDifficulty(DamageUtility.GetNormalDamage(DeviceType, heroBlastMode.SubType, HostDevicePlayerMode), difficultyFlag);
					heroBlastMode.TeamDamage = AdjustDamageForDifficulty(DamageUtility.GetTeamDamage(DeviceType, heroBlastMode.SubType, HostDevicePlayerMode, friendlyFire), difficultyFlag);
				}
			}

			return this;
		}

		private void UpdateHeroBlastModes()
		{
			if (DeviceType != DeviceType.HeroBlast) return;
			for (var i = 0; i < 4; i++)
			{
				_heroBlastDeviceModes[i].GunId = (short)(GunId + i);
				_heroBlastDeviceModes[i].Index = Index;
			}
		}

		private void UpdateInvictusModes()
		{
			if (DeviceType != DeviceType.Invictus) return;
			for (var i = 0; i < 4; i++)
			{
				_invictusDeviceModes[i].GunId = (short)(GunId + i);
				_invictusDeviceModes[i].Index = Index;
			}
		}

		private void UpdateShotgunModes()
		{
			if (DeviceType != DeviceType.Shotgun) return;
			for (var i = 0; i < 2; i++)
			{
				_shotgunDeviceModes[i].GunId = (short)(GunId + i);
				_shotgunDeviceModes[i].Index = Index;
			}
		}

		private short AdjustDamageForDifficulty(short damage, DifficultyFlag difficultyFlag)
		{
			// On Easy, damage is halved and rounded up: 5 becomes 3, 1 stays 1, 0 stays 0. Any
			// other flags in difficultyFlag are ignored.
			return difficultyFlag.HasFlag(DifficultyFlag.Easy) ? (short)Math.Ceiling((double)damage / 2) : damage;
		}

		/// <summary>
		/// Appends an entry owned by this device. Order matters, because position i receives GunId
		/// + i.
		/// </summary>
		public void AddHeroBlastDeviceMode(SubType subType)
		{
			var deviceModel = new EntityDeviceMode(this, DeviceType.HeroBlast, subType);
			_heroBlastDeviceModes.Add(deviceModel);
		}
		public void AddInvictusDeviceMode(SubType subType)
		{
			var deviceModel = new EntityDeviceMode(this, DeviceType.Invictus, subType);
			_invictusDeviceModes.Add(deviceModel);
		}

		public void AddShotgunDeviceMode(SubType subType)
		{
			var deviceModel = new EntityDeviceMode(this, DeviceType.Shotgun, subType);
			_shotgunDeviceModes.Add(deviceModel);
		}

		/// <summary>
		/// For the three multi-mode types, returns a new list of their mode entries. That list is
		/// empty if modes were never added. For any other type, returns a one-item list containing
		/// this device.
		/// </summary>
		public List<IDeviceData> GetDeviceData()
		{
			if (DeviceType == DeviceType.HeroBlast)
				return new List<IDeviceData>(HeroBlastDeviceModes);
			else if (DeviceType == DeviceType.Invictus)
				return new List<IDeviceData>(InvictusDeviceModes);
			else if (DeviceType == DeviceType.Shotgun)
				return new List<IDeviceData>(ShotgunDeviceModes);
			else
				return new List<IDeviceData> { this };
		}

		/// <summary>
		/// After a clear, setting GunId or Index on a HeroBlast device indexes an empty list and
		/// throws ArgumentOutOfRangeException until modes are added again. The same holds for the
		/// two clears below.
		/// </summary>
		public void ClearHeroBlastDeviceModes()
		{
			_heroBlastDeviceModes.Clear();
		}

		public void ClearInvictusDeviceModes()
		{
			_invictusDeviceModes.Clear();
		}

		public void ClearShotgunDeviceModes()
		{
			_shotgunDeviceModes.Clear();
		}
		#endregion

		#region Public Methods

		public MatchSlaveDevice ToMatchSlaveDevice()
		{
			// Copies the remapped DeviceType, not ActualDeviceType. DeviceId, GunId, Index and
			// names are not carried over.
			var matchSlaveDevice = new MatchSlaveDevice
			{
				Id = this.Id,
				MaxAmmo = MaxAmmo,
				NormalDamage = NormalDamage,
				ShotCount = ShotCount,
				TeamDamage = TeamDamage,
				SubType = SubType,
				DeviceType = DeviceType
			};
			return matchSlaveDevice;
		}

		public SlaveDeviceViewModel Clone(HostDeviceViewModel hostDeviceViewModel)
		{
			// The private constructor gives the clone a new Id. DeviceType copies the remapped
			// value, so a stored Entity can become EntityAlpha or EntityBravo in the clone.
			// ZigbeeAddress and PlayerName are read from the current HostDevice.
			var slaveDevice = new SlaveDeviceViewModel
			{
				HostDevice = hostDeviceViewModel,
				DeviceId = this.DeviceId,
				DeviceType = this.DeviceType,
				SubType = this.SubType,
				ZigbeeAddress = HostDevice.ZigbeeAddress,
				PlayerName = HostDevice.PlayerName
			};
			// All ten modes are added whatever the type, and before GunId and Index are set. The
			// setters need these list entries to exist.
			slaveDevice.AddHeroBlastDeviceMode(SubType.HeroBlastM11);
			slaveDevice.AddHeroBlastDeviceMode(SubType.HeroBlastM16);
			slaveDevice.AddHeroBlastDeviceMode(SubType.HeroBlastM79);
			slaveDevice.AddHeroBlastDeviceMode(SubType.HeroBlastUmbra);
			slaveDevice.AddInvictusDeviceMode(SubType.InvictusB92);
			slaveDevice.AddInvictusDeviceMode(SubType.InvictusK47);
			slaveDevice.AddInvictusDeviceMode(SubType.InvictusLH2);
			slaveDevice.AddInvictusDeviceMode(SubType.InvictusMAC323);
			slaveDevice.AddShotgunDeviceMode(SubType.ShotgunHail);
			slaveDevice.AddShotgunDeviceMode(SubType.ShotgunScoutie);
			slaveDevice.GunId = GunId;
			slaveDevice.Index = Index;
			return slaveDevice;
		}

		/// <summary>
		/// Adds only the modes of the current type. List order fixes the id offsets: for HeroBlast,
		/// M11 gets GunId and Umbra gets GunId + 3.
		/// </summary>
		public SlaveDeviceViewModel AddDeviceModes()
		{
			if (DeviceType == DeviceType.Invictus)
			{
				AddInvictusDeviceMode(SubType.InvictusB92);
				AddInvictusDeviceMode(SubType.InvictusK47);
				AddInvictusDeviceMode(SubType.InvictusLH2);
				AddInvictusDeviceMode(SubType.InvictusMAC323);
			}
			if (DeviceType == DeviceType.HeroBlast)
			{
				AddHeroBlastDeviceMode(SubType.HeroBlastM11);
				AddHeroBlastDeviceMode(SubType.HeroBlastM16);
				AddHeroBlastDeviceMode(SubType.HeroBlastM79);
				AddHeroBlastDeviceMode(SubType.HeroBlastUmbra);
			}
			if (DeviceType == DeviceType.Shotgun)
			{
				AddShotgunDeviceMode(SubType.ShotgunHail);
				AddShotgunDeviceMode(SubType.ShotgunScoutie);
			}
			return this;
		}
		#endregion
	}
}
