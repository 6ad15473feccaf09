/*
 * Abstract WPF view model for one target device, wired (RS485) or wireless (ZigBee), exposing its
 * identity, addresses, team membership, firmware versions and game-loading progress as bindable
 * properties. Most values live in the base class store through GetValue/SetValue; computed
 * properties such as DeviceNameDisplay, ShowInUnassigned, LoadingPercentage and LoadingStatus have
 * no storage and are named as extra properties in the setters of the values they read. Factory
 * picks the concrete subclass from the device type. The IArmoryDevice constructor copies identity
 * through the main constructor and then calls Update for the rest. CanSwap and the Swap overloads
 * move targets into, out of and between TargetTeamViewModel teams, while the hardware actions are
 * left abstract.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using TalroDor.Common;
using TalroDor.Windows.ViewModels.Interfaces;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;
using PelbeNo.IO.Ports.RS485.Target.Enums;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Controls;
using PelbeNo.Windows.ViewModels;
using TalroDor.Common.Interfaces;

namespace TalroDor.Windows.ViewModels
{
    public abstract class TargetViewModel : BaseViewModel<TargetViewModel>, ISwapTagObject
        , IArmoryDevice, IArmoryDeviceStatusIndicatorModel
    {
        #region Constants

        public const byte InfiniteTimeByte = 0xFF;
        public const byte OffByte = 0x00;

        #endregion

        #region Static Fields

        /// <summary>
        /// One list shared by every instance. Its order matters: the first entry (BadGuy) is the
        /// default chosen by the main constructor and by Update when a device has no target type.
        /// </summary>
        private static readonly List<EnumDisplay<PelbeNo.Common.Enums.TargetType>> AvailableTargetTypesList = new List<EnumDisplay<PelbeNo.Common.Enums.TargetType>>
        {
            new EnumDisplay<PelbeNo.Common.Enums.TargetType>(PelbeNo.Common.Enums.TargetType.BadGuy, DisplayResources.Terrorist),
            new EnumDisplay<PelbeNo.Common.Enums.TargetType>(PelbeNo.Common.Enums.TargetType.GoodGuy, DisplayResources.Hostage),
        };

        #endregion

        #region Constructors

        /// <summary>
        /// Picks the address by the source device's type: Rs485Address for RS485, ZigbeeAddress for
        /// anything else. Update then runs and, when this instance's DeviceType is RS485, its
        /// RfidAddress assignment replaces that Address with the source's RfidAddress.
        /// </summary>
        protected TargetViewModel(IArmoryDevice target, ICommand deleteTargetCommand)
            : this(
                target.Id,
                target.TargetOrder,
                target.DeviceName,
                target.DeviceType == DeviceType.RS485 ? target.Rs485Address : target.ZigbeeAddress,
                deleteTargetCommand,
                target.BarracksId,
                target.FacilityId,
                target.ArmoryDeviceGroupId)
        {
            // Replaces the SyncedAndReady status that the chained constructor set, so a view model
            // built from a stored device starts Offline.
            ConnectionStatus = DeviceConnectionStatus.Offline;
            Update(target);
        }

        /// <summary>
        /// PlayerName and DeviceName both start as the same name, so DeviceNameDisplay initially
        /// takes its version-only branch until one of them changes.
        /// </summary>
        protected TargetViewModel(Guid id, int? assignedOrder, string name, string address,
            ICommand deleteTargetCommand, Guid? barracksId, Guid facilityId, Guid groupId)
        {
            GroupId = groupId;
            Id = id;
            AssignedOrder = assignedOrder;
            PlayerName = name;
            DeviceName = name;
            Address = address;
            SelectedTargetType = AvailableTargetTypes.First();
            BarracksId = barracksId;
            FacilityId = facilityId;
            ConnectionStatus = DeviceConnectionStatus.SyncedAndReady;
            DeleteCommand = deleteTargetCommand;

            // The ping command ignores its parameter and calls Beep, not Ping.
            PingCommand = new RelayCommand(p => Beep());
        }

        #endregion

        /// <summary>
        /// Set only here and kept apart from ArmoryDeviceGroupId, which Update refreshes; the two
        /// can differ after an update.
        /// </summary>
        public Guid GroupId { get; private set; }
        public Guid Id
        {
            get { return GetValue<Guid>(c=>c.Id); }
            set { SetValue(c=>c.Id, value); }
        }

        public int? AssignedOrder
        {
            get { return GetValue<int?>(c => c.AssignedOrder); }
            private set { SetValue(c => c.AssignedOrder, value); }
        }

        public string PlayerName
        {
            get { return GetValue<string>(c=>c.PlayerName); }
            set { SetValue(c=>c.PlayerName, value); }
        }

        public string DeviceName
        {
            get { return GetValue<string>(c => c.DeviceName); }
            set { SetValue(c => c.DeviceName, value, c => c.DeviceNameDisplay); }
        }

        /// <summary>
        /// Returns just the version (or null) when DeviceName is empty or equals PlayerName, since
        /// the name is then already shown. Otherwise it returns the name with the version appended
        /// when one is set. For example, DeviceName "T1", PlayerName "Alice" and Version 1.2 give
        /// "T1 (1.2)".
        /// </summary>
        public string DeviceNameDisplay
        {
            get
            {
                if (string.IsNullOrEmpty(DeviceName) || DeviceName == PlayerName)
                    return Version != null ? Version.ToStringWithModifier() : null;

                if (Version != null)
                    return string.Format("{0} ({1})", DeviceName, Version);

                return DeviceName;
            }
        }

        public string Address
        {
            get { return GetValue<string>(c => c.Address); }
            set { SetValue(c => c.Address, value); }
        }

        public List<EnumDisplay<PelbeNo.Common.Enums.TargetType>> AvailableTargetTypes
        {
            // Returns the shared static list itself, so all instances bind to the same object.
            get { return AvailableTargetTypesList; }
        }

        public EnumDisplay<PelbeNo.Common.Enums.TargetType> SelectedTargetType
        {
            get { return GetValue<EnumDisplay<PelbeNo.Common.Enums.TargetType>>(c => c.SelectedTargetType); }
            set { SetValue(c => c.SelectedTargetType, value, c => c.TargetType); }
        }

        public PelbeNo.Common.Enums.TargetType TargetType
        {
            // Derived from SelectedTargetType; its setter names TargetType so bindings on it are
            // told of the change.
            get { return SelectedTargetType.Value; }
        }

        public bool IsConnected
        {
            get
            {
                // Only SyncedAndReady counts as connected; Offline and any other status do not.
                return ConnectionStatus == DeviceConnectionStatus.SyncedAndReady;
            }
        }

        public virtual DeviceConnectionStatus ConnectionStatus
        {
            get { return GetValue<DeviceConnectionStatus>(c => c.ConnectionStatus); }
            set { SetValue(c => c.ConnectionStatus, value); }
        }

        public bool IsSelected
        {
            get { return GetValue<bool>(c => c.IsSelected); }
            set { SetValue(c => c.IsSelected, value); }
        }

        public Version Version
        {
            get { return GetValue<Version>(c => c.Version); }
            set { SetValue(c => c.Version, value, c => c.DeviceNameDisplay); }
        }

        public ICommand DeleteCommand
        {
            get { return GetValue<ICommand>(c => c.DeleteCommand); }
            set { SetValue(c => c.DeleteCommand, value); }
        }

        public string DeviceTypeName
        {
            get { return DeviceType.ToName(); }
        }

        public ICommand PingCommand
        {
            get { return GetValue<ICommand>(c => c.PingCommand); }
            set { SetValue(c => c.PingCommand, value); }
        }

        public bool MonitorHitState
        {
            get { return GetValue<bool>(c => c.MonitorHitState); }
            set { SetValue(c => c.MonitorHitState, value); }
        }

        public string LastHitGunId
        {
            get { return GetValue<string>(c => c.LastHitGunId); }
            set { SetValue(c => c.LastHitGunId, value); }
        }

        public bool IsFilteredOut
        {
            get { return GetValue<bool>(c => c.IsFilteredOut); }
            set { SetValue(c => c.IsFilteredOut, value, c => c.ShowInUnassigned); }
        }
        
        public TargetTeamViewModel Team
        {
            get { return GetValue<TargetTeamViewModel>(c => c.Team); }
            set
            {
                // Also names HasTeam and ShowInUnassigned. Setting Team does not add this target
                // to the team's Targets collection; RemoveFromTeam handles the removal side.
                SetValue(c => c.Team, value, c => c.HasTeam, c => c.ShowInUnassigned);
            }
        }

        public bool HasTeam
        {
            get { return Team != null; }
        }

        public bool ShowInUnassigned
        {
            // True only when the target has no team and is not filtered out, e.g. a filtered-out
            // unassigned target returns false.
            get { return !HasTeam && !IsFilteredOut; }
        }

        /// <summary>
        /// A view onto Address that applies only to ZigBee devices. For other types the getter
        /// returns null and the setter does nothing.
        /// </summary>
        public string ZigbeeAddress
        {
            get
            {
                return DeviceType == DeviceType.ZigBee ? Address : null;
            }
            set
            {
                if (DeviceType == DeviceType.ZigBee)
                    Address = value;
            }
        }

        public string ZigbeeChannel
        {
            get { return GetValue<string>(c => c.ZigbeeChannel); }
            set { SetValue(c => c.ZigbeeChannel, value); }
        }

        /// <summary>
        /// Stored on its own and not tied to Address, unlike ZigbeeAddress and RfidAddress.
        /// </summary>
        public string Rs485Address
        {
            get { return GetValue<string>(c => c.Rs485Address); }
            set { SetValue(c => c.Rs485Address, value); }
        }

        public string RfidAddress
        {
            // The RS485 counterpart of ZigbeeAddress: reads and writes Address only when
            // DeviceType is RS485.
            get { return DeviceType == DeviceType.RS485 ? Address : null; }
            set { if (DeviceType == DeviceType.RS485) { Address = value; } }
        }

        public string InfraredAddress
        {
            get { return GetValue<string>(c => c.InfraredAddress); }
            set { SetValue(c => c.InfraredAddress, value); }
        }

        public string MacAddress
        {
            get { return GetValue<string>(c => c.MacAddress); }
            set { SetValue(c => c.MacAddress, value); }
        }

        public long? Mileage
        {
            get { return GetValue<long?>(c => c.Mileage); }
            set { SetValue(c => c.Mileage, value); }
        }

        public short ShootingGalleryTeamColorId { get; private set; }

        public bool IsShootingGalleryEquipment { get; private set; }

        public Guid? GameModeTeamRoleId
        {
            // This and the two role ids below always return null here.
            get { return null; }
        }

        public Guid? CustomGameModeTeamRoleId
        {
            get { return null; }
        }

        public Guid? HighVolumeGameModeTeamRoleId
        {
            get { return null; }
        }

        #region IArmoryDevice Properties

        PelbeNo.Common.Enums.TargetType? IArmoryDevice.TargetType
        {
            // Explicit IArmoryDevice member. It widens the selected value to a nullable type, but
            // this getter always supplies a value.
            get { return SelectedTargetType.Value; }
        }

        public int? TargetOrder
        {
            // Mirrors AssignedOrder for the IArmoryDevice contract.
            get { return AssignedOrder; }
        }

        #endregion

        #region IArmoryDeviceStatusIndicatorModel Properties

        public PelbeNo.Common.Enums.HostDeviceLoadingStatus? Status
        {
            get { return GetValue<PelbeNo.Common.Enums.HostDeviceLoadingStatus?>(c => c.Status); }
            // Names LoadingPercentage and LoadingStatus so both refresh whenever the status
            // changes.
            set { SetValue(c => c.Status, value, c => c.LoadingPercentage, c => c.LoadingStatus); }
        }

        public double LoadingPercentage
        {
            // Maps the loading status to a coarse progress value. Null or unlisted states give 0,
            // the early loading states give 15, and later states give 100. For example,
            // LoadingGameDevicesSuccess gives 15 while LoadingGameInformationSuccess gives 100,
            // although LoadingStatus shows WaitingOnOtherDevices for both.
            get
            {
                if (Status == null)
                    return 0;

                switch (Status.GetValueOrDefault())
                {
                    case PelbeNo.Common.Enums.HostDeviceLoadingStatus.LoadingGameInformation:
                    case PelbeNo.Common.Enums.HostDeviceLoadingStatus.LoadingGameDevices:
                    case PelbeNo.Common.Enums.HostDeviceLoadingStatus.LoadingGameDevicesSuccess:
                        return 15;

                    case PelbeNo.Common.Enums.HostDeviceLoadingStatus.LoadingGameInformationSuccess:
                    case PelbeNo.Common.Enums.HostDeviceLoadingStatus.PrepareDeviceIdDownload:
                    case PelbeNo.Common.Enums.HostDeviceLoadingStatus.DownloadingDeviceIds:
                    case PelbeNo.Common.Enums.HostDeviceLoadingStatus.IntegrityCheck:
                    case PelbeNo.Common.Enums.HostDeviceLoadingStatus.SetStatus:
                    case PelbeNo.Common.Enums.HostDeviceLoadingStatus.PrepareDeviceIdDownloadSuccess:
                    case PelbeNo.Common.Enums.HostDeviceLoadingStatus.IntegrityCheckSuccess:
                    case PelbeNo.Common.Enums.HostDeviceLoadingStatus.SetStatusSuccess:
                    case PelbeNo.Common.Enums.HostDeviceLoadingStatus.StartGame:
                    case PelbeNo.Common.Enums.HostDeviceLoadingStatus.SetServerValues:
                    case PelbeNo.Common.Enums.HostDeviceLoadingStatus.SetServerValuesSuccess:
                        return 100;

                    default:
                        return 0;
                }
            }
        }

        public string LoadingStatus
        {
            // Returns null when there is no status and an empty string for an unlisted status, so
            // callers can tell the two cases apart.
            get
            {
                if (Status == null)
                    return null;

                switch (Status.GetValueOrDefault())
                {
                    case PelbeNo.Common.Enums.HostDeviceLoadingStatus.LoadingGameInformation:
                        return DisplayResources.LoadingGameInformation;

                    case PelbeNo.Common.Enums.HostDeviceLoadingStatus.LoadingGameDevices:
                        return DisplayResources.LoadingGameDevices;

                    case PelbeNo.Common.Enums.HostDeviceLoadingStatus.PrepareDeviceIdDownload:
                        return DisplayResources.PreparingIdDownload;

                    case PelbeNo.Common.Enums.HostDeviceLoadingStatus.DownloadingDeviceIds:
                        return DisplayResources.DownloadingDeviceIds;

                    case PelbeNo.Common.Enums.HostDeviceLoadingStatus.IntegrityCheck:
                        return DisplayResources.ValidatingIdDownload;

                    case PelbeNo.Common.Enums.HostDeviceLoadingStatus.SetStatus:
                        return DisplayResources.SettingStatus;

                    case PelbeNo.Common.Enums.HostDeviceLoadingStatus.LoadingGameDevicesSuccess:
                    case PelbeNo.Common.Enums.HostDeviceLoadingStatus.LoadingGameInformationSuccess:
                    case PelbeNo.Common.Enums.HostDeviceLoadingStatus.PrepareDeviceIdDownloadSuccess:
                    case PelbeNo.Common.Enums.HostDeviceLoadingStatus.IntegrityCheckSuccess:
                        return DisplayResources.WaitingOnOtherDevices;

                    case PelbeNo.Common.Enums.HostDeviceLoadingStatus.SetStatusSuccess:
                    case PelbeNo.Common.Enums.HostDeviceLoadingStatus.StartGame:
                    case PelbeNo.Common.Enums.HostDeviceLoadingStatus.SetServerValues:
                    case PelbeNo.Common.Enums.HostDeviceLoadingStatus.SetServerValuesSuccess:
                        return DisplayResources.LoadingComplete;

                    default:
                        return String.Empty;
                }
            }
        }

        #endregion

        public ushort SessionId
        {
            get { return GetValue<ushort>(c => c.SessionId); }
            set { SetValue(c => c.SessionId, value); }
        }

        public Guid FacilityId
        {
            get { return GetValue<Guid>(c => c.FacilityId); }
            set { SetValue(c => c.FacilityId, value); }
        }

        public Guid? BarracksId
        {
            get { return GetValue<Guid?>(c => c.BarracksId); }
            set { SetValue(c => c.BarracksId, value); }
        }

        public DateTime? LastUpdated
        {
            get { return GetValue<DateTime?>(c => c.LastUpdated); }
            set { SetValue(c => c.LastUpdated, value); }
        }

        public Guid ArmoryDeviceGroupId
        {
            get { return GetValue<Guid>(c => c.ArmoryDeviceGroupId); }
            set { SetValue(c => c.ArmoryDeviceGroupId, value); }
        }

        public string ApplicationVersion
        {
            get { return GetValue<string>(c => c.ApplicationVersion); }
            set { SetValue(c => c.ApplicationVersion, value); }
        }

        public string BootloaderVersion
        {
            get { return GetValue<string>(c => c.BootloaderVersion); }
            set { SetValue(c => c.BootloaderVersion, value); }
        }

        public string CommunicationProcessorVersion
        {
            get { return GetValue<string>(c => c.CommunicationProcessorVersion); }
            set { SetValue(c => c.CommunicationProcessorVersion, value); }
        }

        public string GraphicsVersion
        {
            get { return GetValue<string>(c => c.GraphicsVersion); }
            set { SetValue(c => c.GraphicsVersion, value); }
        }

        public string AudioVersion
        {
            get { return GetValue<string>(c => c.AudioVersion); }
            set { SetValue(c => c.AudioVersion, value); }
        }

        /// <summary>
        /// Picks the concrete view model by device type: ZigBee gives the wireless model and RS485
        /// the wired one. Any other type throws InvalidOperationException with no message.
        /// </summary>
        public static TargetViewModel Factory(IArmoryDevice armoryDevice, ICommand deleteTargetCommand)
        {
            switch (armoryDevice.DeviceType)
            {
                case DeviceType.ZigBee:
                    return new TargetWirelessViewModel(armoryDevice, deleteTargetCommand);
                case DeviceType.RS485:
                    return new TargetWiredViewModel(armoryDevice, deleteTargetCommand);
            }

            throw new InvalidOperationException();
        }

        public abstract DeviceType DeviceType { get; }

        /// <summary>
        /// True only when a current version is given, the device is SyncedAndReady, its own Version
        /// is known and strictly lower. For example, 1.2 against 1.3 while connected gives true,
        /// but the same versions while Offline give false.
        /// </summary>
        public bool IsOutOfDate(Version currentVersion)
        {
            return currentVersion != null && IsConnected &&
                   Version != null && Version < currentVersion;
        }

        /// <summary>
        /// Copies only the order and player name; device name, addresses, versions and team stay as
        /// they are.
        /// </summary>
        public void UpdateDetails(TargetViewModel toCopy)
        {
            AssignedOrder = toCopy.AssignedOrder;
            PlayerName = toCopy.PlayerName;
        }

        /// <summary>
        /// Accepts a swap in three cases. With another target, exactly one of the two must have a
        /// team (XOR), so two assigned or two unassigned targets return false. With the match setup
        /// page, this target must be in a team, which moves it back to unassigned. With a team, the
        /// team must differ from this target's own.
        /// </summary>
        public bool CanSwap(ISwapTagObject swapWith)
        {
            var target = swapWith as TargetViewModel;
            if (target != null && (HasTeam ^ target.HasTeam))
                return true;

            if (swapWith is TargetMatchSetupPageViewModel)
                if (HasTeam)
                    return true;

            if (swapWith is TargetTeamViewModel)
                if (Team != swapWith)
                    return true;

            return false;
        }

        public bool ShouldContinueSwapping(ISwapTagObject lastSwapWith)
        {
            // Always false, so each drag performs at most one swap.
            return false;
        }

        public void RemoveFromTeam()
        {
            // A no-op for an unassigned target.
            if (Team == null)
                return;

            // The removal must come before clearing Team, because once Team is null the collection
            // can no longer be reached.
            Team.Targets.Remove(this);
            Team = null;
        }

        public void Swap(TargetTeamViewModel swapWith)
        {
            // Hands the move to the team, which decides how this target joins it.
            swapWith.Swap(this);
        }

        public void Swap(TargetViewModel swapWith)
        {
            // Captured before any removal, because RemoveFromTeam clears Team. This expects
            // exactly one of the two targets to have a team, as CanSwap checks; otherwise
            // swapWithTeam is null.
            var swapWithTeam = Team ?? swapWith.Team;
            // If this target is assigned, it leaves and the other target takes its place in the
            // former team. Otherwise the other target leaves and this one joins its former team.
            if (HasTeam)
            {
                RemoveFromTeam();
                swapWithTeam.Swap(swapWith);
            }
            else
            {
                swapWith.RemoveFromTeam();
                swapWithTeam.Swap(this);
            }
        }

        public void Swap(TargetMatchSetupPageViewModel swapWith)
        {
            // Dropping onto the match setup page only unassigns the target.
            RemoveFromTeam();
        }

        public abstract bool UpdateState(IRState irState,
            LEDMode startLEDMode, byte startLEDParameter,
            SpeakerMode startSpeakerMode, byte startSpeakerParameter,
            IRState onHitIRState,
            LEDMode onHitLEDMode, byte onHitLEDParameter,
            SpeakerMode onHitSpeakerMode, byte onHitSpeakerParameter,
            uint hitTimeoutMilliseconds = uint.MaxValue);

        public abstract bool UpdateStateToHit();

        public abstract void EnterSyncedMode();

        /// <summary>
        /// A null LastHitGunId means no hit is recorded; MarkHit below stores the id of the gun
        /// that scored.
        /// </summary>
        public void ClearHit()
        {
            LastHitGunId = null;
        }

        public void MarkHit(string gunId)
        {
            LastHitGunId = gunId;
        }

        public void Update(IArmoryDevice armoryDevice)
        {
            // First with a predicate throws InvalidOperationException when the device's type has
            // no entry in the list. A device without a type falls back to the first entry.
            SelectedTargetType = armoryDevice.TargetType != null ?
                AvailableTargetTypes.First(t => t.Value == armoryDevice.TargetType.Value) :
                AvailableTargetTypes.First();
            // Every update resets the connection to Offline, so IsConnected and IsOutOfDate stay
            // false until a subclass reports the device ready again.
            ConnectionStatus = DeviceConnectionStatus.Offline;
            // Falls back to the device name when the stored player name is null or empty.
            PlayerName = string.IsNullOrEmpty(armoryDevice.PlayerName) ? armoryDevice.DeviceName : armoryDevice.PlayerName;
            ArmoryDeviceGroupId = armoryDevice.ArmoryDeviceGroupId;
            ApplicationVersion = armoryDevice.ApplicationVersion;
            BootloaderVersion = armoryDevice.BootloaderVersion;
            GraphicsVersion = armoryDevice.GraphicsVersion;
            AudioVersion = armoryDevice.AudioVersion;
            CommunicationProcessorVersion = armoryDevice.CommunicationProcessorVersion;
            // Takes effect only for RS485 instances, since the RfidAddress setter ignores other
            // device types.
            RfidAddress = armoryDevice.RfidAddress;
            MacAddress = armoryDevice.MacAddress;
            ZigbeeChannel = armoryDevice.ZigbeeChannel;
        }

        public abstract void RetrieveVersionAndSetConnectionStatus();
        public abstract bool IsHit();
        public abstract void Ping();
        public abstract void Beep();
    }
}
