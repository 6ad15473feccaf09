/*
 * Holds the bindable state of one host device on a match setup screen: its armory record,
 * addresses, firmware versions, slave devices and the team role it is assigned to. Data comes in
 * through UpdateDetails and UpdateSlaveDevices and goes out to the loading code through the
 * ILoadableDevice members, most of which read the assigned Role and so need one set. Properties
 * are stored through GetValue and SetValue, and the extra names passed to SetValue are the derived
 * properties that depend on the value being set. Drag-and-drop moves are checked by CanSwap and
 * carried out by a Swap overload, which calls RemoveFromRole before handing a device to its new
 * role.
 */
using TalroDor.Common.Services;
using TalroDor.Windows.ViewModels.Enums;
using TalroDor.Common.Enums;
using TalroDor.Windows.ViewModels.Extensions;
using TalroDor.Windows.ViewModels.Helpers;
using TalroDor.Windows.ViewModels.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Interfaces;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee;
using PelbeNo.IO.Ports.Zigbee.Hail;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;
using PelbeNo.IO.Ports.Zigbee.Hail.Messages;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Controls;
using PelbeNo.Windows.Extensions;
using PelbeNo.Windows.ViewModels;
using TalroDor.Common.Interfaces;
using TalroDor.Common.Helpers;
using Languages = PelbeNo.Common.Languages;

namespace TalroDor.Windows.ViewModels
{
	public class HostDeviceViewModel : BaseViewModel<HostDeviceViewModel>, IArmoryDevice, ISwapTagObject, ILoadableDevice, IPingableDevice, IArmoryDeviceStatusIndicatorModel
	{
		/// <summary>
		/// Device ID used when no slave device can shoot 10-bit, and for the single slave entry
		/// that CleanAndSlaveItself creates.
		/// </summary>
		private const Int32 DefaultDeviceId = 0;

		/// <summary>
		/// Builds the view model through the other constructors, then copies the armory record and
		/// its group into it.
		/// </summary>
		public HostDeviceViewModel(IArmoryDevice armoryDevice, ICommand deleteCommand, IArmoryDeviceGroup armoryDeviceGroup) : this(deleteCommand, Container.GetObject<IPlayerImageService>())
		{
			UpdateDetails(armoryDevice, armoryDeviceGroup);
		}

		public HostDeviceViewModel(ICommand deleteCommand) : this(deleteCommand, Container.GetObject<IPlayerImageService>()) { }
		/// <summary>
		/// Every constructor ends here. SlaveDevices starts empty rather than null, so
		/// HasStressXBelt and Assigned10BitId can be read before any slave list arrives.
		/// </summary>
		public HostDeviceViewModel(ICommand deleteCommand, IPlayerImageService playerImageService)
		{
			PlayerImageService = playerImageService;

			SlaveDevices = new ObservableCollection<SlaveDeviceViewModel>();
			DeleteCommand = deleteCommand;

			// Ping sends a beep to whatever ZigbeeAddress holds when the command runs.
			PingCommand = new RelayCommand(p => Ping());
			CanEditPlayerName = true;
		}

		#region Public Properties

		#region Binding Only

		/// <summary>
		/// Recomputed from PlayerName on each read; PlayerName's setter names this property so the
		/// image binding refreshes.
		/// </summary>
		public String BodyImageSource => PlayerImageService.GetBodyImage(PlayerName);
		public Boolean CanEditPlayerName
		{
			get => GetValue(c => c.CanEditPlayerName);
			set => SetValue(c => c.CanEditPlayerName, value);
		}

		public ICommand DeleteCommand
		{
			get => GetValue(c => c.DeleteCommand);
			set => SetValue(c => c.DeleteCommand, value);
		}
		/// <summary>
		/// Falls back to the version when there is no separate device name. For example, DeviceName
		/// "Gun 4" with PlayerName "Gun 4" shows only Version; DeviceName "Gun 4", PlayerName "Sam"
		/// and Version "2.1" show "Gun 4 (2.1)"; the same names with no Version show "Gun 4".
		/// </summary>
		public String DeviceNameDisplay
		{
			get
			{
				if (String.IsNullOrEmpty(DeviceName) || DeviceName == PlayerName)
				{
					return Version;
				}
				if (String.IsNullOrEmpty(Version))
				{
					return DeviceName;
				}
				return $"{DeviceName} ({Version})";
			}
		}
		public Boolean HasRole => Role != null;
		/// <summary>
		/// True when any slave device reports the StressXBelt type.
		/// </summary>
		public Boolean HasStressXBelt => SlaveDevices.Any(x => x.DeviceType == DeviceType.StressXBelt);
		public HostDeviceTypes HostDeviceType => DeviceType.ToHostDeviceType();
		/// <summary>
		/// Setting this also refreshes ShowInUnassigned, which depends on it.
		/// </summary>
		public Boolean IsFilteredOut
		{
			get => GetValue(c => c.IsFilteredOut);
			set => SetValue(c => c.IsFilteredOut, value, nameof(ShowInUnassigned));
		}
		public Boolean IsRanked => RankedPlayerId != null;
		public Boolean IsSelected
		{
			get => GetValue(c => c.IsSelected);
			set => SetValue(c => c.IsSelected, value);
		}
		public Int32 Level
		{
			get => GetValue(c => c.Level);
			set => SetValue(c => c.Level, value);
		}
		public Double SkillLevel
		{
			get => GetValue(c => c.SkillLevel);
			set => SetValue(c => c.SkillLevel, value);
		}
		public Brush LoadingBrush => Brushes.Green;
		/// <summary>
		/// Maps loading steps to a progress value, and a step shares its value with the success of
		/// the step before it. For example, LoadingGameInformationSuccess and
		/// PrepareDeviceIdDownload both give 25. A null Status or any unlisted value gives 0.
		/// </summary>
		public Double LoadingPercentage
		{
			get
			{
				HostDeviceLoadingStatus? status = Status;
				if (status == null)
				{
					return 0;
				}
				switch (status.Value)
				{
					case HostDeviceLoadingStatus.LoadingGameDevices:
						return 5;
					case HostDeviceLoadingStatus.LoadingGameDevicesSuccess:
					case HostDeviceLoadingStatus.LoadingGameInformation:
						return 15;
					case HostDeviceLoadingStatus.LoadingGameInformationSuccess:
					case HostDeviceLoadingStatus.PrepareDeviceIdDownload:
						return 25;
					case HostDeviceLoadingStatus.PrepareDeviceIdDownloadSuccess:
					case HostDeviceLoadingStatus.DownloadingDeviceIds:
					case HostDeviceLoadingStatus.IntegrityCheck:
						return 60;
					case HostDeviceLoadingStatus.IntegrityCheckSuccess:
					case HostDeviceLoadingStatus.SetStatus:
						return 75;
					case HostDeviceLoadingStatus.SetStatusSuccess:
					case HostDeviceLoadingStatus.SetServerValues:
						return 90;
					case HostDeviceLoadingStatus.StartGame:
					case HostDeviceLoadingStatus.SetServerValuesSuccess:
						return 100;
				}
				return 0;
			}
		}
		/// <summary>
		/// A null Status gives null, a listed step gives a localized text and any other value gives
		/// an empty string. Success states up to IntegrityCheckSuccess read as waiting on other
		/// devices; SetStatusSuccess, SetServerValues, SetServerValuesSuccess and StartGame read as
		/// complete.
		/// </summary>
		public String LoadingStatus
		{
			get
			{
				HostDeviceLoadingStatus? status = Status;
				if (status == null)
				{
					return null;
				}
				switch (status.Value)
				{
					case HostDeviceLoadingStatus.LoadingGameInformation: return Languages.DisplayResources.LoadingGameInformation;
					case HostDeviceLoadingStatus.LoadingGameDevices: return Languages.DisplayResources.LoadingGameDevices;
					case HostDeviceLoadingStatus.PrepareDeviceIdDownload: return Languages.DisplayResources.PreparingIdDownload;
					case HostDeviceLoadingStatus.DownloadingDeviceIds: return Languages.DisplayResources.DownloadingDeviceIds;
					case HostDeviceLoadingStatus.IntegrityCheck: return Languages.DisplayResources.ValidatingIdDownload;
					case HostDeviceLoadingStatus.SetStatus: return Languages.DisplayResources.SettingStatus;
					case HostDeviceLoadingStatus.LoadingGameDevicesSuccess:
					case HostDeviceLoadingStatus.LoadingGameInformationSuccess:
					case HostDeviceLoadingStatus.PrepareDeviceIdDownloadSuccess:
					case HostDeviceLoadingStatus.IntegrityCheckSuccess: return Languages.DisplayResources.WaitingOnOtherDevices;
					case HostDeviceLoadingStatus.SetStatusSuccess:
					case HostDeviceLoadingStatus.SetServerValuesSuccess:
					case HostDeviceLoadingStatus.StartGame:
					case HostDeviceLoadingStatus.SetServerValues: return Languages.DisplayResources.LoadingComplete;
				}
				return String.Empty;
			}
		}

		/// <summary>
		/// The modes offered in the player mode picker depend on DeviceType.
		/// </summary>
		public EnumDisplay<HostDevicePlayerMode>[] AvailableHostDevicePlayerModes => AvailableHostDevicePlayerModeCollection.ForDeviceType(DeviceType);
		public String DeviceTypeName => DeviceType.ToName();
		public ICommand PingCommand
		{
			get => GetValue(c => c.PingCommand);
			set => SetValue(c => c.PingCommand, value);
		}
		public Int32? RankedPlayerId
		{
			get => GetValue(c => c.RankedPlayerId);
			set => SetValue(c => c.RankedPlayerId, value);
		}
		public ICommand RemoveFromTeamCommand
		{
			get => GetValue(c => c.RemoveFromTeamCommand);
			set => SetValue(c => c.RemoveFromTeamCommand, value);
		}

		public TeamRoleViewModel Role
		{
			get => GetValue(c => c.Role);
			// Changing the role refreshes TeamNumber, GameModeTeamRoleId, HasRole and
			// ShowInUnassigned, which all derive from it.
			set => SetValue(c => c.Role, value, nameof(TeamNumber), nameof(GameModeTeamRoleId), nameof(HasRole), nameof(ShowInUnassigned));
		}
		/// <summary>
		/// The unassigned list shows a device only while it has no role and is not filtered out.
		/// </summary>
		public Boolean ShowInUnassigned => !HasRole && !IsFilteredOut;
		public ObservableCollection<SlaveDeviceViewModel> SlaveDevices
		{
			get => GetValue(c => c.SlaveDevices);
			set { SetValue(c => c.SlaveDevices, value, nameof(HasStressXBelt)); }
		}
		/// <summary>
		/// 0 when the device has no role.
		/// </summary>
		public Byte TeamNumber => Role?.Team.TeamNumber ?? 0;
		public String Version
		{
			get => GetValue(c => c.Version);
			set => SetValue(c => c.Version, value, nameof(DeviceNameDisplay));
		}
		public DateTime? PictureDateTime
		{
			get => GetValue(c => c.PictureDateTime);
			set => SetValue(c => c.PictureDateTime, value);
		}

		protected IPlayerImageService PlayerImageService { get; set; }
		#endregion
		public TeamColor Color
		{
			get => GetValue(c => c.Color);
			set => SetValue(c => c.Color, value);
		}
		public Guid? BarracksId
		{
			get => GetValue(c => c.BarracksId);
			set => SetValue(c => c.BarracksId, value);
		}
		public DateTime? LastUpdated
		{
			get => GetValue(c => c.LastUpdated);
			set => SetValue(c => c.LastUpdated, value);
		}
		/// <summary>
		/// The role's ID appears under at most one of CustomGameModeTeamRoleId, GameModeTeamRoleId
		/// and HighVolumeGameModeTeamRoleId, chosen by the team's game mode category. FreePlay and
		/// DraveZoCustom go here, TacticalGameMode and HighVolume go to the other two, and any
		/// other category or no role gives null in all three.
		/// </summary>
		public Guid? CustomGameModeTeamRoleId => Role != null && (Role.Team.GameModeCategory == GameModeCategory.FreePlay || Role.Team.GameModeCategory == GameModeCategory.DraveZoCustom) ? (Guid?)Role.Id : null;
		public Boolean IsAccessory
		{
			get => GetValue(c => c.IsAccessory);
			set => SetValue(c => c.IsAccessory, value);
		}
		public String DeviceName
		{
			get => GetValue(c => c.DeviceName);
			set => SetValue(c => c.DeviceName, value, nameof(DeviceNameDisplay));
		}
		public DeviceType DeviceType
		{
			get => GetValue(c => c.DeviceType);
			set => SetValue(c => c.DeviceType, value, nameof(HostDeviceType));
		}
		public Guid? GameModeTeamRoleId => Role != null && (Role.Team.GameModeCategory == GameModeCategory.TacticalGameMode) ? (Guid?)Role.Id : null;

		public String GroupName
		{
			get => GetValue(c => c.GroupName);
			set => SetValue(c => c.GroupName, value);
		}

		public Guid? HighVolumeGameModeTeamRoleId => Role != null && (Role.Team.GameModeCategory == GameModeCategory.HighVolume) ? (Guid?)Role.Id : null;

		public Guid Id
		{
			get => GetValue(c => c.Id);
			set => SetValue(c => c.Id, value);
		}
		public String PlayerName
		{
			get => GetValue(c => c.PlayerName);
			set => SetValue(c => c.PlayerName, value, nameof(BodyImageSource), nameof(DeviceNameDisplay));
		}
		public String ZigbeeAddress
		{
			get => GetValue(c => c.ZigbeeAddress);
			set => SetValue(c => c.ZigbeeAddress, value);
		}
		public String ZigbeeChannel
		{
			get => GetValue(c => c.ZigbeeChannel);
			set => SetValue(c => c.ZigbeeChannel, value);
		}
		public String Rs485Address
		{
			get => GetValue(c => c.Rs485Address);
			set => SetValue(c => c.Rs485Address, value);
		}
		public String RfidAddress
		{
			get => GetValue(c => c.RfidAddress);
			set => SetValue(c => c.RfidAddress, value);
		}
		public String InfraredAddress
		{
			get => GetValue(c => c.InfraredAddress);
			set => SetValue(c => c.InfraredAddress, value);
		}
		public String MacAddress
		{
			get => GetValue(c => c.MacAddress);
			set => SetValue(c => c.MacAddress, value);
		}
		public TargetType? TargetType
		{
			get => GetValue(c => c.TargetType);
			set => SetValue(c => c.TargetType, value);
		}
		#region IArmoryDevice
		public Int32? TargetOrder
		{
			get => GetValue(c => c.TargetOrder);
			set => SetValue(c => c.TargetOrder, value);
		}
		#endregion

		public String HostDeviceName
		{
			get => GetValue(c => c.HostDeviceName);
			set => SetValue(c => c.HostDeviceName, value);
		}

		#endregion

		#region ILoadableDevice

		/// <summary>
		/// The ID comes from the first slave device that can shoot 10-bit,
		/// or 0 when none can; the value is narrowed from Int32 to Int16 by the cast.
		/// </summary>
		public Int16 Assigned10BitId
		{
			get
			{
				// When several slaves can shoot 10-bit, the first in collection order wins.
				SlaveDeviceViewModel slaveDevice = SlaveDevices.FirstOrDefault(x => x.CanShoot10Bit);
				return (Int16)(slaveDevice != null ? slaveDevice.DeviceId : DefaultDeviceId);
			}
		}
		public HostDeviceLoadingStatus? Status
		{
			get => GetValue(c => c.Status);
			// Setting the loading step refreshes both the percentage and the status text derived
			// from it.
			set => SetValue(c => c.Status, value, nameof(LoadingPercentage), nameof(LoadingStatus));
		}

		#endregion

		#region IArmoryDeviceStatusIndicatorModel
		/// <summary>
		/// Changed only through InternalConnectionStatus, which never passes on Disconnected, so
		/// this keeps the last state that was not Disconnected.
		/// </summary>
		public DeviceConnectionStatus ConnectionStatus
		{
			get => GetValue(c => c.ConnectionStatus);
			private set => SetValue(c => c.ConnectionStatus, value);
		}

		public Guid ArmoryDeviceGroupId
		{
			get => GetValue(c => c.ArmoryDeviceGroupId);

			set => SetValue(c => c.ArmoryDeviceGroupId, value);
		}

		public DeviceConnectionStatus InternalConnectionStatus
		{
			get => GetValue(c => c.InternalConnectionStatus);

			// The internal value always takes what it is given, but a Disconnected value leaves
			// ConnectionStatus as it was. For example, Connected and then Disconnected leaves
			// InternalConnectionStatus at Disconnected and ConnectionStatus at Connected.
			set
			{
				SetValue(c => c.InternalConnectionStatus, value);
				if (value != DeviceConnectionStatus.Disconnected)
				{
					ConnectionStatus = value;
				}
			}
		}
		#endregion

		public Guid FacilityId
		{
			get => GetValue(c => c.FacilityId);
			set => SetValue(c => c.FacilityId, value);
		}

		public String ApplicationVersion
		{
			get => GetValue(c => c.ApplicationVersion);

			set => SetValue(c => c.ApplicationVersion, value);
		}

		public String BootloaderVersion
		{
			get => GetValue(c => c.BootloaderVersion);

			set => SetValue(c => c.BootloaderVersion, value);
		}

		public String CommunicationProcessorVersion
		{
			get => GetValue(c => c.CommunicationProcessorVersion);
			set => SetValue(c => c.CommunicationProcessorVersion, value);
		}

		public String GraphicsVersion
		{
			get => GetValue(c => c.GraphicsVersion);
			set => SetValue(c => c.GraphicsVersion, value);
		}

		public String AudioVersion
		{
			get => GetValue(c => c.AudioVersion);
			set => SetValue(c => c.AudioVersion, value);
		}

		public Int64? Mileage
		{
			get => GetValue(c => c.Mileage);
			set => SetValue(c => c.Mileage, value);
		}

		public Int16 ShootingGalleryTeamColorId { get; private set; }
		public Boolean IsShootingGalleryEquipment { get; private set; }

		public DifficultyFlag DifficultyFlag
		{
			get => GetValue(c => c.DifficultyFlag);
			set => SetValue(c => c.DifficultyFlag, value);
		}

		/// <summary>
		/// Reads the role's mode. Like the Get methods and IsMedic below, it throws a
		/// NullReferenceException when Role is null, so these must only be called on devices that
		/// hold a role.
		/// </summary>
		private HostDevicePlayerMode HostDevicePlayerMode => Role.PlayerMode;
		public GunOutputMode GunOutputMode
		{
			get => GetValue(c => c.GunOutputMode);
			set => SetValue(c => c.GunOutputMode, value);
		}

		/// <summary>
		/// Cleared whenever the device leaves its role through RemoveFromRole.
		/// </summary>
		public Boolean Ignore { get; set; }
		#region Public Methods

		public Int16 GetAmmoValue() => Role.AmmoValue;

		/// <summary>
		/// Multiplies the role's respawn duration by 1000 to give milliseconds; for example, 5
		/// gives 5000.
		/// </summary>
		public Int32 GetAutoRespawnDurationMilliseconds() => Role.AutoRespawnDuration * 1000;

		public UInt32 GetAutoShootMilliseconds() => HostDevicePlayerMode.ToAutoShootMilliseconds();

		/// <summary>
		/// The HalfHealth difficulty halves the role's health, and Math.Round by default rounds
		/// halves to the even neighbour. So 75 becomes 37.5 and rounds to 38, while 5 becomes 2.5
		/// and rounds to 2.
		/// </summary>
		public Int16 GetHealth()
		{
			Boolean isHalfHealth = DifficultyFlag.HasFlag(DifficultyFlag.HalfHealth);
			return isHalfHealth ? (Int16)Math.Round(Role.Health / 2d) : Role.Health;
		}

		/// <summary>
		/// A negative value and Int16.MaxValue both mean no limit and map to UInt32.MaxValue. For
		/// example, -1 and 32767 both give 4294967295, while 3 gives 3.
		/// </summary>
		public UInt32 GetMaxRespawnCount() => Role.MaximumRespawns < 0 || Role.MaximumRespawns == Int16.MaxValue ? UInt32.MaxValue : (UInt32)Role.MaximumRespawns;

		public Byte GetTeamNumber() => Role.Team.TeamNumber;

		public Boolean IsMedic() => HostDevicePlayerMode.IsHostDevicePlayerModeMedic();

		public Boolean IsRolePlayerModeNotNormal() => HostDevicePlayerMode != HostDevicePlayerMode.Normal;

		/// <summary>
		/// The shared ILoadableDevice's gun ID is this device's 10-bit ID unless one is set.
		/// </summary>
		public Int16 GunId
		{
			get => _gunId ?? Assigned10BitId;
			set => _gunId = value;
		}
		private Int16? _gunId;

		public Int16 Index { get; set; }
		public Boolean IsReloadingMission { get; set; }
		public Int32 DeviceRequestAttempts { get; set; }

		// This program keeps no magazine, easy reload or start-dead setting: the shared members
		// that ask for them answer with none.
		Boolean ILoadableDevice.IsMedic => IsMedic();
		/// <summary>
		/// The byte form is capped at 255, so an unlimited count of UInt32.MaxValue loads as 255.
		/// </summary>
		Byte ILoadableDevice.GetMaxRespawnCount() => (Byte)Math.Min(GetMaxRespawnCount(), Byte.MaxValue);
		Int16 ILoadableDevice.GetRespawnHealth() => GetHealth();
		TeamColor ILoadableDevice.GetTeamColor() => Color;
		/// <summary>
		/// A negative ammo value is raised to 0 before the byte cast.
		/// </summary>
		Byte ILoadableDevice.GetMagazineAmmoValue() => (Byte)Math.Max(GetAmmoValue(), (Int16)0);
		IHostDeviceAmmo ILoadableDevice.GetHostDeviceAmmoSettings(Byte dbMagazineCapacity) => null;
		Boolean ILoadableDevice.EnableSmgEasyReload => false;
		/// <summary>
		/// Only slave devices whose CanShoot is true are handed on as shooters.
		/// </summary>
		IEnumerable<ISlaveDevice> ILoadableDevice.SlaveDeviceShooters => SlaveDevices.Where(x => x.CanShoot);
		Boolean ILoadableDevice.IsSmartDevice => false;
		Boolean ILoadableDevice.CanStartDead => false;

		/// <summary>
		/// Does nothing when there is no Zigbee address. Otherwise one message asks the device for
		/// a ping beep, backup data, role data and rededication together.
		/// </summary>
		public void SendStatusRequest()
		{
			if (ZigbeeAddress == null)
			{
				return;
			}
			new ServerStatusRequest(ZigbeeAddress, StatusRequestFlags.PingBeep | StatusRequestFlags.RequestBackupData | StatusRequestFlags.RequestRoleData | StatusRequestFlags.RededicateDevice)
				.Send();
		}
		/// <summary>
		/// Takes the version from a status response sent by a single device.
		/// </summary>
		public void UpdateVersion(ClientStatusResponse message)
		{
			Version = message.VersionString;
		}

		/// <summary>
		/// The pinging code goes through the internal status, so a Disconnected value set here
		/// leaves ConnectionStatus unchanged.
		/// </summary>
		DeviceConnectionStatus IPingableDevice.DeviceConnectionStatus
		{
			get => InternalConnectionStatus;
			set => InternalConnectionStatus = value;
		}

		public Boolean WaitingOnStatus { get; set; }

		public String CurrentZigbeeAddress => ZigbeeAddress;

		public void SetDeviceConnectionStatus(DeviceConnectionStatus status) => InternalConnectionStatus = status;

		/// <summary>
		/// The host synced status: the version comes from the entry the device sent about itself.
		/// </summary>
		void IPingableDevice.UpdateVersion(ClientHostSyncedStatusResponse message, List<IArmoryDevice> armoryDevices)
		{
			// OfType skips nulls and entries of other types. When no entry is marked as the
			// sender, Version keeps its previous value.
			var sender = message.DeviceStatuses.OfType<ClientHostSyncedStatusResponse.DeviceStatus>().FirstOrDefault(x => x.IsSender);
			if (sender != null)
			{
				Version = sender.VersionString;
			}
		}
		#endregion

		#region IArmoryDevice
		/// <summary>
		/// Decides by the runtime type of the drop target. A team accepts when this device is not
		/// already in it and some role that is not full matches it. A role must differ from the
		/// current one, have room and match. Another host device needs a different role, and each
		/// role that is set must match the other device. An armory group never accepts, and the
		/// setup page accepts only a device that has a role.
		/// </summary>
		public Boolean CanSwap(ISwapTagObject swapWith)
		{
			var team = swapWith as TeamViewModel;
			if (team != null)
			{
				return Role != null && Role.Team == team ? false : team.Roles.Any(x => !x.IsFull && x.IsHostDeviceMatch(this));
			}
			var teamRole = swapWith as TeamRoleViewModel;
			if (teamRole != null)
			{
				return teamRole != Role && !teamRole.IsFull && teamRole.IsHostDeviceMatch(this);
			}
			var device = swapWith as HostDeviceViewModel;
			if (device != null)
			{
				// For example, if this device is unassigned and the target's role fits it, the
				// roles differ, the target's role matches and this side has none, so the swap is
				// allowed. Two unassigned devices share the null role and are refused.
				return !(device.Role == Role || !(device.Role == null || device.Role.IsHostDeviceMatch(this)) || !(Role == null || Role.IsHostDeviceMatch(device)));
			}
			var armory = swapWith as HostDeviceGroupViewModel;
			if (armory != null)
			{
				return false;
			}
			var matchSetupPage = swapWith as MatchSetupPageViewModel;
			return (matchSetupPage != null && Role != null);
		}

		/// <summary>
		/// Each swap is a single step, so swapping never goes on to a further target.
		/// </summary>
		public Boolean ShouldContinueSwapping(ISwapTagObject lastSwapWith) => false;

		/// <summary>
		/// With no types given, Contains finds nothing and every device is filtered out.
		/// </summary>
		public void FilterOut(params DeviceType[] acceptableTypes) => IsFilteredOut = !acceptableTypes.Contains(DeviceType);

		/// <summary>
		/// For an accessory, the player name is reset to the device name. The device is removed
		/// from the role's list before Role is cleared, because the list cannot be reached once
		/// Role is null.
		/// </summary>
		public void RemoveFromRole()
		{
			Ignore = false;
			if (IsAccessory)
			{
				PlayerName = DeviceName;
			}
			if (Role != null)
			{
				Role.HostDevices.Remove(this);
				Role = null;
			}
		}
		public void Swap(TeamViewModel swapWith)
		{
			swapWith.Swap(this);
		}

		public void Swap(TeamRoleViewModel swapWith)
		{
			swapWith.Swap(this, null);
		}

		/// <summary>
		/// Three cases are tried in order. If both devices hold roles and each fits the other's
		/// role, they trade places and keep their positions. Otherwise, if this device fits the
		/// target's role, it takes the target's place and the target becomes unassigned. Otherwise,
		/// if the target fits this device's role, the target takes this device's place. If none
		/// applies, nothing changes.
		/// </summary>
		public void Swap(HostDeviceViewModel swapWith)
		{
			TeamRoleViewModel dropOnRole = swapWith.Role;
			TeamRoleViewModel dragOnRole = Role;

			if (dropOnRole != null && dragOnRole != null && dropOnRole.IsHostDeviceMatch(this) && dragOnRole.IsHostDeviceMatch(swapWith))
			{
				// Positions are read before RemoveFromRole, because removal takes the devices out
				// of the lists. For example, a target at index 2 of its role is replaced by this
				// device at index 2.
				Int32 lastDragIndex = dropOnRole.HostDevices.IndexOf(swapWith);
				Int32 lastDropIndex = dragOnRole.HostDevices.IndexOf(this);
				// Both devices leave their roles before either is added, so each role's Swap
				// receives a device that has no role.
				swapWith.RemoveFromRole();
				RemoveFromRole();
				dropOnRole.Swap(this, lastDragIndex);
				dragOnRole.Swap(swapWith, lastDropIndex);
				return;
			}
			if (dropOnRole != null && dropOnRole.IsHostDeviceMatch(this))
			{
				Int32 index = dropOnRole.HostDevices.IndexOf(swapWith);
				swapWith.RemoveFromRole();
				dropOnRole.Swap(this, index);
				return;
			}
			if (dragOnRole != null && dragOnRole.IsHostDeviceMatch(swapWith))
			{
				Int32 index = dragOnRole.HostDevices.IndexOf(this);
				RemoveFromRole();
				dragOnRole.Swap(swapWith, index);
			}
		}

		/// <summary>
		/// Dropping on the setup page only unassigns the device.
		/// </summary>
		public void Swap(MatchSetupPageViewModel swapWith)
		{
			RemoveFromRole();
		}

		#endregion

		/// <summary>
		/// Passes the friendly fire setting and this device's difficulty to each slave device.
		/// </summary>
		public virtual void UpdateDamage(Boolean friendlyFire)
		{
			foreach (SlaveDeviceViewModel slaveDevice in SlaveDevices)
			{
				slaveDevice.UpdateDamage(friendlyFire, DifficultyFlag);
			}
		}

		/// <summary>
		/// Copies the record field by field. The group supplies the name, the accessory flag and
		/// the team color, while the group ID comes from the device record. Role, slave devices and
		/// connection state are left untouched.
		/// </summary>
		public void UpdateDetails(IArmoryDevice armoryDevice, IArmoryDeviceGroup armoryDeviceGroup)
		{
			Id = armoryDevice.Id;
			ZigbeeAddress = armoryDevice.ZigbeeAddress;
			ZigbeeChannel = armoryDevice.ZigbeeChannel;
			RfidAddress = armoryDevice.RfidAddress;
			InfraredAddress = armoryDevice.InfraredAddress;
			Rs485Address = armoryDevice.Rs485Address;
			MacAddress = armoryDevice.MacAddress;
			DeviceType = armoryDevice.DeviceType;
			GroupName = armoryDeviceGroup.Name;
			IsAccessory = armoryDeviceGroup.IsAccessory;
			Color = armoryDeviceGroup.TeamColor;
			ArmoryDeviceGroupId = armoryDevice.ArmoryDeviceGroupId;

			TargetOrder = armoryDevice.TargetOrder;
			TargetType = armoryDevice.TargetType;

			// When the player name is missing it falls back to the device name, and
			// DeviceNameDisplay then shows only the version because the two names are equal.
			PlayerName = armoryDevice.PlayerName;
			DeviceName = armoryDevice.DeviceName;

			if (String.IsNullOrEmpty(PlayerName))
			{
				PlayerName = armoryDevice.DeviceName;
			}

			BarracksId = armoryDevice.BarracksId;
			LastUpdated = armoryDevice.LastUpdated;

			FacilityId = armoryDevice.FacilityId;

			// Versions
			ApplicationVersion = armoryDevice.ApplicationVersion;
			BootloaderVersion = armoryDevice.BootloaderVersion;
			GraphicsVersion = armoryDevice.GraphicsVersion;
			AudioVersion = armoryDevice.AudioVersion;
			Mileage = armoryDevice.Mileage;

			CommunicationProcessorVersion = armoryDevice.CommunicationProcessorVersion;
		}

		/// <summary>
		/// Replaces the whole slave list with new view models built from the report. Only
		/// registration entries carry a sub type; others get Normal. The same collection instance
		/// is kept, so the SlaveDevices setter does not run.
		/// </summary>
		public void UpdateSlaveDevices(IEnumerable<ISlaveDeviceData> reportedSlaveDevices) => SlaveDevices.ClearAndAddRange(reportedSlaveDevices.Select(x => new SlaveDeviceViewModel(this, x.DeviceId, x.DeviceType, (x as ClientDeviceRegistration.SlaveDevice)?.SubType ?? SubType.Normal)));
		#region Protected Methods
		/// <summary>
		/// Sends a beep message to the current ZigbeeAddress.
		/// </summary>
		protected void Ping() => new ServerBeep(ZigbeeAddress).Send();
		#endregion

		/// <summary>
		/// Replaces the slaves with one entry that stands for the host itself, using its own device
		/// type, device ID 0 and the default sub type. Assigned10BitId is therefore 0 whether or
		/// not that entry can shoot 10-bit.
		/// </summary>
		public void CleanAndSlaveItself()
		{
			SlaveDevices.Clear();
			SlaveDevices.Add(new SlaveDeviceViewModel(this, DefaultDeviceId, DeviceType, default));
		}
	}
}
