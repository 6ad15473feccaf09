/*
 * A view-model for one target device, built from an ArmoryDevice record. Factory picks the wired
 * or wireless subclass from the device type. The protected constructors then set identity, order,
 * names, address and commands, and Update copies version and address details while resetting the
 * connection status to Unready. Most properties are stored through GetValue and SetValue, and the
 * extra expressions passed to SetValue name the derived properties computed from that value, such
 * as LoadingPercentage and LoadingStatus for Status. Team membership drives HasTeam and
 * ShowInUnassigned, and the Swap methods move targets in and out of teams. Hardware actions such
 * as Beep, Ping, UpdateState and version retrieval are left to subclasses.
 */
using TalroDor.Data;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Interfaces;
using PelbeNo.IO.Ports.RS485.Target.Enums;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.ViewModels;
using System;
using System.Windows.Input;
using PelbeNo.Common.Languages;
using PelbeNo.Windows.Controls;
using TalroDor.Common.Interfaces;
using Version = System.Version;

namespace TalroDor.Desktop.ViewModels
{
    public abstract class TargetViewModel : BaseViewModel<TargetViewModel>, ISwapTagObject, IArmoryDeviceStatusIndicatorModel
    {
        public const byte InfiniteTimeByte = 0xFF;
        public const byte OffByte = 0x00;

        public string Address
        {
            get => GetValue(c => Address);
            set => SetValue(c => Address, value);
        }

        public double AntennaPower { get; set; }

        public string ApplicationVersion
        {
            get => GetValue(c => ApplicationVersion);
            set => SetValue(c => ApplicationVersion, value);
        }

        public Guid ArmoryDeviceGroupId
        {
            get => GetValue(c => ArmoryDeviceGroupId);
            set => SetValue(c => ArmoryDeviceGroupId, value);
        }

        /// <summary>
        /// The setter is private, so in this class the order changes only in the constructor and in
        /// UpdateDetails; TargetOrder exposes the same value read-only.
        /// </summary>
        public int? AssignedOrder
        {
            get => GetValue(c => AssignedOrder);
            private set => SetValue(c => AssignedOrder, value);
        }

        public string AudioVersion
        {
            get => GetValue(c => AudioVersion);
            set => SetValue(c => AudioVersion, value);
        }

        public Guid? BarracksId
        {
            get => GetValue(c => BarracksId);
            set => SetValue(c => BarracksId, value);
        }

        public string BootloaderVersion
        {
            get => GetValue(c => BootloaderVersion);
            set => SetValue(c => BootloaderVersion, value);
        }

        public string CommunicationProcessorVersion
        {
            get => GetValue(c => CommunicationProcessorVersion);
            set => SetValue(c => CommunicationProcessorVersion, value);
        }

        /// <summary>
        /// The setter also names IsConnected because that property is computed from this status.
        /// </summary>
        public virtual DeviceConnectionStatus ConnectionStatus
        {
            get => GetValue(c => ConnectionStatus);
            set => SetValue(c => ConnectionStatus, value, x => x.IsConnected);
        }

        /// <summary>
        /// Targets carry no team role, so all three team role ids return null.
        /// </summary>
        public Guid? CustomGameModeTeamRoleId => null;

        public ICommand DeleteCommand
        {
            get => GetValue(c => DeleteCommand);
            set => SetValue(c => DeleteCommand, value);
        }

        public string DeviceName
        {
            get => GetValue(c => DeviceName);
            set
            {
                // Null, empty and whitespace-only names are ignored and the previous name is kept.
                // For example, assigning "   " leaves DeviceName unchanged, so a blank record name
                // never blanks the display.
                if (string.IsNullOrEmpty(value?.Trim()))
                    return;

                SetValue(c => DeviceName, value, c => DeviceNameDisplay);
            }
        }

        /// <summary>
        /// When there is no device name, or the name only repeats PlayerName, only the version is
        /// shown through ToStringWithModifier, which gives null if Version is null. Otherwise the
        /// name is shown with the version in parentheses, for example "Lane 3 (1.2.0)", or just the
        /// name when there is no version.
        /// </summary>
        public string DeviceNameDisplay
        {
            get
            {
                if (string.IsNullOrEmpty(DeviceName) || DeviceName == PlayerName)
                    return Version?.ToStringWithModifier();

                return Version == null ? DeviceName : $"{DeviceName} ({Version})";
            }
        }

        public abstract DeviceType DeviceType { get; }
        public string DeviceTypeName => DeviceType.ToName();

        public Guid FacilityId
        {
            get => GetValue(c => FacilityId);
            set => SetValue(c => FacilityId, value);
        }

        public Guid? GameModeTeamRoleId => null;

        public string GraphicsVersion
        {
            get => GetValue(c => GraphicsVersion);
            set => SetValue(c => GraphicsVersion, value);
        }

        public Guid GroupId { get; private set; }

        public bool HasTeam => Team != null;

        public Guid? HighVolumeGameModeTeamRoleId => null;

        public Guid Id
        {
            get => GetValue(c => Id);
            set => SetValue(c => Id, value);
        }

        public string InfraredAddress
        {
            get => GetValue(c => InfraredAddress);
            set => SetValue(c => InfraredAddress, value);
        }

        public bool IsConnected => ConnectionStatus == DeviceConnectionStatus.Connected;

        public bool IsEnabled
        {
            get => GetValue(c => IsEnabled);
            set => SetValue(c => IsEnabled, value);
        }

        public bool IsFilteredOut
        {
            get => GetValue(c => IsFilteredOut);
            set => SetValue(c => IsFilteredOut, value, c => ShowInUnassigned);
        }

        public bool IsSelected
        {
            get => GetValue(c => IsSelected);
            set => SetValue(c => IsSelected, value);
        }

        public bool IsShootingGalleryEquipment { get; private set; }

        public string LastHitGunId
        {
            get => GetValue(c => LastHitGunId);
            set => SetValue(c => LastHitGunId, value);
        }

        public DateTime? LastUpdated
        {
            get => GetValue(c => LastUpdated);
            set => SetValue(c => LastUpdated, value);
        }

        /// <summary>
        /// Loading progress is coarse. The game-information and game-device stages report 15, every
        /// virtual-target stage from downloading through Loaded reports 100, and a null Status or
        /// any unlisted status reports 0.
        /// </summary>
        public double LoadingPercentage
        {
            get
            {
                if (!Status.HasValue)
                    return 0;

                switch (Status)
                {
                    case HostDeviceLoadingStatus.DownloadingGameDevices:
                    case HostDeviceLoadingStatus.WaitingOnOtherDevices:
                    case HostDeviceLoadingStatus.WaitingOnGameInformation:
                        return 15;
                    case HostDeviceLoadingStatus.DownloadingVirtualTargets:
                    case HostDeviceLoadingStatus.ClearingVirtualTargetsForDownload:
                    case HostDeviceLoadingStatus.ClearedVirtualTargetsForDownload:
                    case HostDeviceLoadingStatus.SpawningFirstMinimum:
                    case HostDeviceLoadingStatus.SpawningFirstMaximum:
                    case HostDeviceLoadingStatus.DownloadedVirtualTargets:
                    case HostDeviceLoadingStatus.SendingVirtualTargetDevice:
                    case HostDeviceLoadingStatus.InitializingNormalMode:
                    case HostDeviceLoadingStatus.InitializingShootingCaptureNormalMode:
                    case HostDeviceLoadingStatus.InitializingShootingGalleryNormalMode:
                    case HostDeviceLoadingStatus.Loaded:
                        return 100;
                    default:
                        return 0;
                }
            }
        }

        /// <summary>
        /// A null Status gives null, while a status not listed below gives an empty string, so a
        /// caller can tell "no status" apart from "status with no text". Several virtual-target
        /// stages share the WaitingOnOtherDevices text.
        /// </summary>
        public string LoadingStatus
        {
            get
            {
                if (!Status.HasValue)
                    return null;

                switch (Status.Value)
                {
                    case HostDeviceLoadingStatus.WaitingOnGameInformation:
                        return DisplayResources.LoadingGameInformation;
                    case HostDeviceLoadingStatus.DownloadingGameDevices:
                        return DisplayResources.LoadingGameDevices;
                    case HostDeviceLoadingStatus.ClearingVirtualTargetsForDownload:
                        return DisplayResources.PreparingIdDownload;
                    case HostDeviceLoadingStatus.SpawningFirstMinimum:
                        return DisplayResources.DownloadingDeviceIds;
                    case HostDeviceLoadingStatus.SpawningFirstMaximum:
                        return DisplayResources.ValidatingIdDownload;
                    case HostDeviceLoadingStatus.SendingVirtualTargetDevice:
                        return DisplayResources.SettingStatus;
                    case HostDeviceLoadingStatus.DownloadingVirtualTargets:
                    case HostDeviceLoadingStatus.ClearedVirtualTargetsForDownload:
                    case HostDeviceLoadingStatus.DownloadedVirtualTargets:
                    case HostDeviceLoadingStatus.WaitingOnOtherDevices:
                        return DisplayResources.WaitingOnOtherDevices;
                    case HostDeviceLoadingStatus.InitializingNormalMode:
                    case HostDeviceLoadingStatus.InitializingShootingCaptureNormalMode:
                    case HostDeviceLoadingStatus.InitializingShootingGalleryNormalMode:
                    case HostDeviceLoadingStatus.Loaded:
                        return DisplayResources.LoadingComplete;
                    default:
                        return string.Empty;
                }
            }
        }

        public string MacAddress
        {
            get => GetValue(c => MacAddress);
            set => SetValue(c => MacAddress, value);
        }

        public long? Mileage
        {
            get => GetValue(c => Mileage);
            set => SetValue(c => Mileage, value);
        }

        public bool MonitorHitState
        {
            get => GetValue(c => MonitorHitState);
            set => SetValue(c => MonitorHitState, value);
        }

        public ICommand PingCommand
        {
            get => GetValue(c => PingCommand);
            set => SetValue(c => PingCommand, value);
        }

        public string PlayerName
        {
            get => GetValue(c => PlayerName);
            set => SetValue(c => PlayerName, value);
        }

        /// <summary>
        /// This is a view onto Address that applies only to Micro devices. For any other type, get
        /// returns null and set does nothing.
        /// </summary>
        public string RfidAddress
        {
            get => DeviceType == DeviceType.Micro ? Address : null;
            set
            {
                if (DeviceType == DeviceType.Micro)
                    Address = value;
            }
        }

        public RfidMode RfidMode { get; set; }

        public string Rs485Address
        {
            get => GetValue(c => Rs485Address);
            set => SetValue(c => Rs485Address, value);
        }

        public ushort SessionId
        {
            get => GetValue(c => SessionId);
            set => SetValue(c => SessionId, value);
        }

        public short ShootingGalleryTeamColorId { get; private set; }

        /// <summary>
        /// This is true only when the target has no team and is not filtered out. Both the Team and
        /// IsFilteredOut setters name it so that it is recomputed.
        /// </summary>
        public bool ShowInUnassigned => !HasTeam && !IsFilteredOut;

        public HostDeviceLoadingStatus? Status
        {
            get => GetValue(c => Status);
            // Changing Status also names both loading properties, because they are derived
            // entirely from this value.
            set => SetValue(c => Status, value, c => LoadingPercentage, c => LoadingStatus);
        }

        public int? TargetOrder => AssignedOrder;

        public TargetType? TargetType
        {
            get => GetValue(c => TargetType);
            set => SetValue(c => TargetType, value);
        }

        public TargetTeamViewModel Team
        {
            get => GetValue(c => Team);
            set => SetValue(c => Team, value, c => HasTeam, c => ShowInUnassigned);
        }

        public virtual Version Version
        {
            get => GetValue(c => Version);
            set => SetValue(c => Version, value, c => DeviceNameDisplay);
        }

        public bool HasCommunicationError
        {
            get => GetValue(c => HasCommunicationError);
            set => SetValue(c => HasCommunicationError, value);
        }

        /// <summary>
        /// This mirrors RfidAddress but applies only to HepburnV2 devices. Other types read null
        /// here and their writes are dropped.
        /// </summary>
        public string ZigbeeAddress
        {
            get => DeviceType == DeviceType.HepburnV2 ? Address : null;
            set
            {
                if (DeviceType == DeviceType.HepburnV2)
                    Address = value;
            }
        }

        public string ZigbeeChannel
        {
            get => GetValue(c => ZigbeeChannel);
            set => SetValue(c => ZigbeeChannel, value);
        }

        /// <summary>
        /// Micro devices become wired view-models and HepburnV2 devices become wireless ones. Any
        /// other device type throws InvalidOperationException.
        /// </summary>
        public static TargetViewModel Factory(ArmoryDevice armoryDevice, ICommand deleteTargetCommand)
        {
            switch (armoryDevice.DeviceType)
            {
                case DeviceType.Micro:
                    return new TargetWiredViewModel(armoryDevice, deleteTargetCommand);
                case DeviceType.HepburnV2:
                    return new TargetWirelessViewModel(armoryDevice, deleteTargetCommand);
                default:
                    throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// The chained constructor runs first and marks the target Connected. This body then resets
        /// it to Unready before Update copies the remaining fields. The address is taken from
        /// Rs485Address for Micro devices and from ZigbeeAddress for all other types.
        /// </summary>
        protected TargetViewModel(ArmoryDevice target, ICommand deleteTargetCommand)
            : this(target.Id, target.TargetOrder, target.DeviceName, target.DeviceType == DeviceType.Micro
                ? target.Rs485Address
                : target.ZigbeeAddress, deleteTargetCommand, target.BarracksId, target.FacilityId, target.ArmoryDeviceGroupId, target.TargetType)
        {
            ConnectionStatus = DeviceConnectionStatus.Unready;

            Update(target);
        }

        /// <summary>
        /// The same name seeds both PlayerName and DeviceName, and a null targetType becomes the
        /// enum's default value. The ping command is wired to Beep, not to Ping.
        /// </summary>
        protected TargetViewModel(Guid id, int? assignedOrder, string name, string address, ICommand deleteTargetCommand, Guid? barracksId, Guid facilityId, Guid groupId, TargetType? targetType)
        {
            // GroupId is set only here, while ArmoryDeviceGroupId is refreshed on every Update.
            GroupId = groupId;
            Id = id;
            AssignedOrder = assignedOrder;
            PlayerName = name;
            DeviceName = name;
            Address = address;
            TargetType = targetType.GetValueOrDefault();
            BarracksId = barracksId;
            FacilityId = facilityId;
            IsEnabled = true;
            ConnectionStatus = DeviceConnectionStatus.Connected;
            DeleteCommand = deleteTargetCommand;
            PingCommand = new RelayCommand(p => Beep());
        }

        /// <summary>
        /// A swap is allowed between two targets when exactly one of them is on a team, or with a
        /// team this target is not already on. Two unassigned targets, or two targets that are both
        /// on teams, return false.
        /// </summary>
        public bool CanSwap(ISwapTagObject swapWith)
        {
            var swapTargetViewModel = swapWith as TargetViewModel;
            if (swapTargetViewModel != null && HasTeam != swapTargetViewModel.HasTeam)
                return true;

            if (swapWith is TargetTeamViewModel && Team != swapWith)
                return true;

            return false;
        }

        public void ClearHit()
        {
            LastHitGunId = null;
        }
        public abstract void Beep();
        public abstract void EnterSyncedMode();

        /// <summary>
        /// This returns false whenever either version is unknown or the target is disconnected. For
        /// example, a connected target on 1.2 compared with 1.3 returns true, using System.Version
        /// ordering.
        /// </summary>
        public bool IsOutOfDate(Version currentVersion)
        { 
            return currentVersion != null && IsConnected && Version != null && Version < currentVersion;
        }

        /// <summary>
        /// Returns whether or not this target has been hit
        /// </summary>
        /// <returns>True if this target has been hit. Otherwise False</returns>
        public abstract bool IsHit();

        /// <summary>
        /// Only the most recent gun id is kept; ClearHit resets it to null.
        /// </summary>
        public void MarkHit(string gunId)
        {
            LastHitGunId = gunId;
        }

        public abstract void Ping();

        /// <summary>
        /// The target is removed from the team's Targets collection before Team is cleared, so the
        /// collection and this reference stay consistent. A target with no team is left unchanged.
        /// </summary>
        public void RemoveFromTeam()
        {
            if (Team == null)
                return;

            Team.Targets.Remove(this);
            Team = null;
        }

        public abstract void RetrieveVersionAndSetConnectionStatus();

        /// <summary>
        /// Returning false makes each swap a single step.
        /// </summary>
        public bool ShouldContinueSwapping(ISwapTagObject lastSwapWith)
        {
            return false;
        }

        /// <summary>
        /// The team handles the move of this target.
        /// </summary>
        public void Swap(TargetTeamViewModel swapWith)
        {
            swapWith.Swap(this);
        }

        /// <summary>
        /// The team is captured before any removal because RemoveFromTeam clears Team. At least one
        /// of the two targets must be on a team, otherwise newTeam is null. If this target is on
        /// the team, it leaves and the other target is swapped in; otherwise the other target
        /// leaves and this one is swapped in.
        /// </summary>
        public void Swap(TargetViewModel swapWith)
        {
            var newTeam = Team ?? swapWith.Team;
            if (HasTeam)
            {
                RemoveFromTeam();
                newTeam.Swap(swapWith);
            }
            else
            {
                swapWith.RemoveFromTeam();
                newTeam.Swap(this);
            }
        }

        /// <summary>
        /// Only the order and player name are copied. Identity, address and versions stay as they
        /// are.
        /// </summary>
        public void UpdateDetails(TargetViewModel toCopy)
        {
            AssignedOrder = toCopy.AssignedOrder;
            PlayerName = toCopy.PlayerName;
        }

        /// <summary>
        /// The start settings and the on-hit settings are passed as separate groups. The hit
        /// timeout defaults to uint.MaxValue when omitted.
        /// </summary>
        public abstract bool UpdateState(
            IRState irState,
            LEDMode startLEDMode,
            byte startLEDParameter,
            SpeakerMode startSpeakerMode,
            byte startSpeakerParameter,
            IRState onHitIRState,
            LEDMode onHitLEDMode,
            byte onHitLEDParameter,
            SpeakerMode onHitSpeakerMode,
            byte onHitSpeakerParameter,
            uint hitTimeoutMilliseconds = uint.MaxValue);

        public abstract bool UpdateStateToHit();

        /// <summary>
        /// Each refresh sets the connection status back to Unready. DeviceName, Id and
        /// AssignedOrder are not touched here.
        /// </summary>
        public void Update(ArmoryDevice armoryDevice)
        {
            TargetType = armoryDevice.TargetType;
            ConnectionStatus = DeviceConnectionStatus.Unready;

            // An empty player name falls back to the device name. For example, PlayerName "" with
            // DeviceName "T1" gives "T1".
            PlayerName = string.IsNullOrEmpty(armoryDevice.PlayerName) ? armoryDevice.DeviceName : armoryDevice.PlayerName;
            ArmoryDeviceGroupId = armoryDevice.ArmoryDeviceGroupId;
            ApplicationVersion = armoryDevice.ApplicationVersion;
            BootloaderVersion = armoryDevice.BootloaderVersion;
            GraphicsVersion = armoryDevice.GraphicsVersion;
            AudioVersion = armoryDevice.AudioVersion;
            CommunicationProcessorVersion = armoryDevice.CommunicationProcessorVersion;
            // For Micro targets this replaces the Address the constructor took from Rs485Address
            // with the record's RfidAddress. For other types it has no effect.
            RfidAddress = armoryDevice.RfidAddress;
            MacAddress = armoryDevice.MacAddress;
            ZigbeeChannel = armoryDevice.ZigbeeChannel;
        }
    }
}
