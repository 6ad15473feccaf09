/*
 * Holds the state of one host device for WPF binding, which the code addresses by Zigbee address
 * or, for MAC devices, by RS485 address. The view model is filled from armory records, assigned to
 * a game role, and kept in step with the slave devices the hardware reports. Status replies come
 * in through UpdateVersion and UpdateSlaveDevices, which merge the reported slaves into
 * SlaveDevices by DeviceId. Connection health arrives from the event hub and from
 * SetDeviceConnectionStatus, which also pushes a summary to the mobile push service. Role-based
 * getters derive health, ammo, respawn and timing values from the assigned role, and the reload
 * methods run loaders on the thread pool.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Windows.Input;
using System.Windows.Data;
using TalroDor.Common.Helpers;
using TalroDor.Common.Interfaces;
using TalroDor.Data;
using MatchHostDevice = TalroDor.Data.MatchHostDevice;
using PelbeNo.Common;
using PelbeNo.Common.Attributes;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Interfaces;
using PelbeNo.IO.Ports.RS485;
using PelbeNo.IO.Ports.RS485.Target;
using PelbeNo.IO.Ports.RS485.Target.Commands;
using PelbeNo.IO.Ports.RS485.Target.Enums;
using PelbeNo.IO.Ports.Zigbee;
using PelbeNo.IO.Ports.Zigbee.Hail;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;
using PelbeNo.IO.Ports.Zigbee.Hail.Messages;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Extensions;
using PelbeNo.Windows.Utility;
using PelbeNo.Windows.ViewModels;

using TeamColor = PelbeNo.Common.Enums.TeamColor;
using PelbeNo.Common.Languages;
using TalroDor.Desktop.ViewModels.EventArguments;
using TalroDor.Desktop.ViewModels.Extensions;
using TalroDor.Desktop.ViewModels.Helpers;
using TalroDor.Desktop.ViewModels.Interfaces;
using TalroDor.Desktop.ViewModels.Mobile.Services;
using TalroDor.Mobile.Common.Data;

namespace TalroDor.Desktop.ViewModels
{
    /// <summary>
    /// Equality and hashing use only Id, while sorting uses DeviceName. Two instances with the same
    /// Id are therefore equal even when their names, addresses or roles differ.
    /// </summary>
    public class HostDeviceViewModel : BaseViewModel<HostDeviceViewModel>, IComparable, IPingableDevice, ILoadableDevice, IArmoryDevice, IEquatable<HostDeviceViewModel>
    {
        /// <summary>
        /// Number of failed requests at which HasLoadingError turns true. HasError checks the same
        /// number, written out as 6, so changing one means changing the other.
        /// </summary>
        private const int NumberOfFailedCommandsBeforeErrorReporting = 6;
        /// <summary>
        /// Static, so every instance registers this same object as the WPF synchronization lock for
        /// its SlaveDevices collection.
        /// </summary>
        private static readonly object SlaveDeviceLock = new object();

        /// <summary>
        /// Set by UpdateSlaveDevices before it merges and cleared at the end of AssignSlaveDevices.
        /// While it is set, further UpdateSlaveDevices calls return at once and their report is
        /// dropped.
        /// </summary>
        private bool _isUpdatingSlaveDevices;

        /// <summary>
        /// Resolved in the constructor. When it is null, SetDeviceConnectionStatus still updates
        /// the status but sends no push.
        /// </summary>
        private IMobilePushService _mobilePushService;

        /// <summary>
        /// Resolved when the field initializer runs, which is before any constructor body, so the
        /// subscription in the constructor can use it.
        /// </summary>
        private IEventHub _eventHub = Container.GetObject<IEventHub>();

        /// <summary>
        /// Id gets a fresh Guid here, and the ArmoryDevice constructors overwrite it with the
        /// armory record's Id via UpdateDetails. Status starts as Checking, which HasError reports
        /// as an error until a reply moves it on.
        /// </summary>
        public HostDeviceViewModel()
        {
            Id = Guid.NewGuid();
            DeviceConnectionStatus = DeviceConnectionStatus.Checking;
            SelectionEnabled = true;
            SlaveDevices = new ObservableCollection<SlaveDeviceViewModel>();
            PingCommand = new RelayCommand(x => Ping());
            ToggleTargetTypeCommand = new RelayCommand(ToggleTargetType);
            IsVisible = true;
            // Every instance subscribes to the same event, and OnExternalStatusUpdate filters by
            // ZigbeeAddress, so each live instance sees every event.
            _eventHub.Subscribe<ExternalUpdateStatusEventArgs>(OnExternalStatusUpdate);
            // Lets WPF bindings reach SlaveDevices from threads other than the UI thread, using
            // the shared static lock.
            BindingOperations.EnableCollectionSynchronization(SlaveDevices, SlaveDeviceLock);
            _mobilePushService = Container.GetObject<IMobilePushService>();
        }

        /// <summary>
        /// The finalizer is one of three unsubscribe paths, alongside OnMatchComplete and Dispose.
        /// </summary>
        ~HostDeviceViewModel()
        {
            _eventHub.Unsubscribe<ExternalUpdateStatusEventArgs>(OnExternalStatusUpdate);
        }

        public HostDeviceViewModel(ArmoryDevice armoryDevice)
            : this(armoryDevice, null)
        {

        }
        /// <summary>
        /// Runs the parameterless constructor first for its defaults and subscription, then copies
        /// the armory record (including its player name) and the group. A null device or a null
        /// group leaves the defaults in place.
        /// </summary>
        public HostDeviceViewModel(ArmoryDevice armoryDevice, ArmoryDeviceGroup armoryDeviceGroup)
            : this()
        {
            UpdateDetails(armoryDevice, true);
            UpdateGroupDetails(armoryDeviceGroup);
        }

        public MatchHostDeviceViewModel MatchHostDeviceViewModel
        {
            get { return GetValue(c => c.MatchHostDeviceViewModel); }
            set { SetValue(c => c.MatchHostDeviceViewModel, value); }
        }

        public String ZigbeeAddress
        {
            get { return GetValue(c => c.ZigbeeAddress); }
            set { SetValue(c => c.ZigbeeAddress, value); }
        }

        public String PlayerName
        {
            get
            {
                return GetValue(c => c.PlayerName);
            }

            set
            {
                // Compares against the raw value, before a blank value is swapped for DeviceName.
                if (PlayerName == value) { return; }

                // A null or whitespace name falls back to DeviceName. DeviceNameDisplay is named
                // alongside because it reads PlayerName.
                SetValue(c => c.PlayerName, String.IsNullOrWhiteSpace(value) ? DeviceName : value, c => c.DeviceNameDisplay);
                // Marks the name as edited, but the IsPlayerNameDirty setter stores false whenever
                // RankedPlayerId has a value, so ranked players never become dirty.
                IsPlayerNameDirty = true;
            }
        }

        public Boolean IsPlayerNameDirty
        {
            get { return GetValue(c => c.IsPlayerNameDirty); }
            // The requested value is stored only when there is no ranked player; for example,
            // RankedPlayerId 42 with value true stores false.
            set { SetValue(c => c.IsPlayerNameDirty, !RankedPlayerId.HasValue & value); }
        }

        public DeviceType DeviceType
        {
            get { return GetValue(c => c.DeviceType); }
            set { SetValue(c => c.DeviceType, value); }
        }

        public string DeviceName
        {
            get { return GetValue(c => c.DeviceName); }
            set
            {
                // Null, empty or whitespace names are ignored and the previous name stays, so
                // UpdateDetails and SwapGear with a blank name leave DeviceName unchanged.
                if (string.IsNullOrEmpty(value?.Trim())) { return; }

                SetValue(c => c.DeviceName, value, c => c.DeviceNameDisplay);
            }
        }

        /// <summary>
        /// Editing is offered only without a RankedPlayerId, matching the IsPlayerNameDirty setter,
        /// which refuses a dirty mark in that case.
        /// </summary>
        public Boolean CanEditPlayerName => !RankedPlayerId.HasValue;

        public Int32? RankedPlayerId
        {
            get { return GetValue(c => c.RankedPlayerId); }
            set
            {
                // Setting a ranked id switches DeviceNameDisplay from DeviceName to PlayerName.
                // The next line then clears the dirty mark.
                SetValue(c => c.RankedPlayerId, value, x => x.DeviceNameDisplay);
                if (value.HasValue) IsPlayerNameDirty = false;
            }
        }

        public Int32 Level
        {
            get { return GetValue(c => c.Level); }
            set { SetValue(c => c.Level, value); }
        }
        public Double SkillLevel
        {
            get { return GetValue(c => c.SkillLevel); }
            set { SetValue(c => c.SkillLevel, value); }
        }

        public String GroupName
        {
            get { return GetValue(c => c.GroupName); }
            set { SetValue(c => c.GroupName, value); }
        }

        public ArmoryGroupType Type
        {
            get { return GetValue(c => c.Type); }
            // IsAccessory is computed from Type, so it is named alongside.
            set { SetValue(c => c.Type, value, c => c.IsAccessory); }
        }

        /// <summary>
        /// Only accessory groups qualify. RemoveFromRole uses this to reset the player name back to
        /// the device name.
        /// </summary>
        public Boolean IsAccessory => Type == ArmoryGroupType.Accessory;

        public TeamColor TeamColor
        {
            get { return GetValue(c => c.TeamColor); }
            set { SetValue(c => c.TeamColor, value); }
        }

        public DateTime? PictureDateTime
        {
            get { return GetValue(c => c.PictureDateTime); }
            set { SetValue(c => c.PictureDateTime, value); }
        }

        public DifficultyFlag DifficultyFlag
        {
            get { return GetValue(c => c.DifficultyFlag); }
            set { SetValue(c => c.DifficultyFlag, value); }
        }

        public Boolean IsMember
        {
            get { return GetValue(c => c.IsMember); }
            set { SetValue(c => c.IsMember, value); }
        }

        public String ZigbeeChannel
        {
            get { return GetValue(c => c.ZigbeeChannel); }
            set { SetValue(c => c.ZigbeeChannel, value); }
        }

        public String Rs485Address
        {
            get { return GetValue(c => c.Rs485Address); }
            set { SetValue(c => c.Rs485Address, value); }
        }

        public String RfidAddress
        {
            get { return GetValue(c => c.RfidAddress); }
            set { SetValue(c => c.RfidAddress, value); }
        }

        public String InfraredAddress
        {
            get { return GetValue(c => c.InfraredAddress); }
            set { SetValue(c => c.InfraredAddress, value); }
        }

        public String MacAddress
        {
            get { return GetValue(c => c.MacAddress); }
            set { SetValue(c => c.MacAddress, value); }
        }

        public TargetType? TargetType
        {
            get { return GetValue(c => c.TargetType); }
            set { SetValue(c => c.TargetType, value); }
        }

        public Int32? TargetOrder
        {
            get { return GetValue(c => c.TargetOrder); }
            set { SetValue(c => c.TargetOrder, value); }
        }

        public Guid ArmoryDeviceGroupId
        {
            get { return GetValue(c => c.ArmoryDeviceGroupId); }
            set { SetValue(c => c.ArmoryDeviceGroupId, value); }
        }

        public Guid FacilityId
        {
            get { return GetValue(c => c.FacilityId); }
            set { SetValue(c => c.FacilityId, value); }
        }

        public String ApplicationVersion
        {
            get { return GetValue(c => c.ApplicationVersion); }
            set { SetValue(c => c.ApplicationVersion, value); }
        }

        public String BootloaderVersion
        {
            get { return GetValue(c => c.BootloaderVersion); }
            set { SetValue(c => c.BootloaderVersion, value); }
        }

        public String CommunicationProcessorVersion
        {
            get { return GetValue(c => c.CommunicationProcessorVersion); }
            set { SetValue(c => c.CommunicationProcessorVersion, value); }
        }

        public String GraphicsVersion
        {
            get { return GetValue(c => c.GraphicsVersion); }
            set { SetValue(c => c.GraphicsVersion, value); }
        }

        public String AudioVersion
        {
            get { return GetValue(c => c.AudioVersion); }
            set { SetValue(c => c.AudioVersion, value); }
        }

        public Int64? Mileage
        {
            get { return GetValue(c => c.Mileage); }
            set { SetValue(c => c.Mileage, value); }
        }

        public Guid Id
        {
            get { return GetValue(c => c.Id); }
            set { SetValue(c => c.Id, value); }
        }

        public Guid? BarracksId
        {
            get { return GetValue(c => c.BarracksId); }
            set { SetValue(c => c.BarracksId, value); }
        }

        public DateTime? LastUpdated
        {
            get { return GetValue(c => c.LastUpdated); }
            set { SetValue(c => c.LastUpdated, value); }
        }

        public Boolean IsSelected
        {
            get { return GetValue(c => c.IsSelected); }
            set { SetValue(c => c.IsSelected, value); }
        }

        public Boolean SelectionEnabled
        {
            get { return GetValue(c => c.SelectionEnabled); }
            set { SetValue(c => c.SelectionEnabled, value); }
        }

        public ObservableCollection<SlaveDeviceViewModel> SlaveDevices
        {
            get { return GetValue(c => c.SlaveDevices); }
            // Replacing the whole collection notifies HasStressXBelt. Changes made inside it by
            // AssignSlaveDevices notify SlaveDevicesWithoutSelf instead.
            set { SetValue(c => c.SlaveDevices, value, x => x.HasStressXBelt); }
        }

        public bool DisableHandicap
        {
            get { return GetValue(c => c.DisableHandicap); }
            set { SetValue(c => c.DisableHandicap, value); }
        }

        public bool EnableSmgEasyReload
        {
            get { return GetValue(c => c.EnableSmgEasyReload); }
            set { SetValue(c => c.EnableSmgEasyReload, value); }
        }

        /// <summary>
        /// Leaves out the entry whose DeviceId equals the host's own DeviceId, which UpdateVersion
        /// takes from the status entry flagged IsSender. The remaining entries are ordered by
        /// DeviceType.
        /// </summary>
        public IEnumerable<SlaveDeviceViewModel> SlaveDevicesWithoutSelf => SlaveDevices.Where(slaveDeviceViewModel => slaveDeviceViewModel.DeviceId != DeviceId).OrderBy(x => x.DeviceType);

        /// <summary>
        /// Re-evaluated over the current collection on every read.
        /// </summary>
        public Boolean HasStressXBelt => SlaveDevices.Any(x => x.DeviceType == DeviceType.StressXBelt);



        public ICommand PingCommand
        {
            get { return GetValue(c => c.PingCommand); }
            set { SetValue(c => c.PingCommand, value); }
        }

        public HostDeviceLoadingStatus? Status
        {
            get { return GetValue(c => c.Status); }
            set { SetValue(c => c.Status, value); }
        }

        public GunOutputMode GunOutputMode
        {
            get { return GetValue(c => c.GunOutputMode); }
            set { SetValue(c => c.GunOutputMode, value); }
        }

        public String Version
        {
            get { return GetValue(c => c.Version); }
            set { SetValue(c => c.Version, value); }
        }
        /// <summary>
        /// Plain auto-property without change notification. It stays 0 until UpdateVersion sees a
        /// sender entry.
        /// </summary>
        public UInt32 DeviceId { get; set; }

        public Boolean HasCommunicationError
        {
            get { return GetValue(c => c.HasCommunicationError); }
            set { SetValue(c => c.HasCommunicationError, value); }
        }

        public Boolean HasLowBattery
        {
            get { return GetValue(c => c.HasLowBattery); }
            set { SetValue(c => c.HasLowBattery, value); }
        }

        public Boolean HasLowBatterySlave
        {
            get { return GetValue(c => c.HasLowBatterySlave); }
            set { SetValue(c => c.HasLowBatterySlave, value); }
        }

        /// <summary>
        /// True when the status is Checking, Disconnected or Error, or after 6 failed requests. For
        /// example, OK with 2 attempts gives false, OK with 6 attempts gives true, and Checking
        /// with 0 attempts gives true.
        /// </summary>
        public Boolean HasError => 
            !(DeviceRequestAttempts < 6 && DeviceConnectionStatus != DeviceConnectionStatus.Checking && DeviceConnectionStatus != DeviceConnectionStatus.Disconnected) || 
            DeviceConnectionStatus == DeviceConnectionStatus.Error;

        /// <summary>
        /// Looks only at the attempt count; the connection status plays no part here.
        /// </summary>
        public Boolean HasLoadingError => DeviceRequestAttempts >= NumberOfFailedCommandsBeforeErrorReporting;

        /// <summary>
        /// Device types treated as entities. IsSmartDevice below is a narrower list of four of
        /// these.
        /// </summary>
        public Boolean IsEntity =>
            DeviceType == DeviceType.Blackbox ||
            DeviceType == DeviceType.StressXTactical ||
            DeviceType == DeviceType.Entity ||
            DeviceType == DeviceType.HitGunWithSound ||
            DeviceType == DeviceType.MiniHitCenter ||
            DeviceType == DeviceType.DetonationChallenge ||
            DeviceType == DeviceType.GrenadeLauncher ||
            DeviceType == DeviceType.Sideshow ||
            DeviceType == DeviceType.ShotgunDonkey ||
            DeviceType == DeviceType.Handgun;

        /// <summary>
        /// MAC devices use their RS485 address in place of the Zigbee one. Ping and
        /// SendStatusRequest read this value, so it is empty exactly when the address that device
        /// type uses is empty.
        /// </summary>
        public String CurrentZigbeeAddress => DeviceType.Equals(DeviceType.MAC) ? Rs485Address : ZigbeeAddress;

        public String ErrorTooltip
        {
            get { return GetValue(c => c.ErrorTooltip); }
            set { SetValue(c => c.ErrorTooltip, value); }
        }

        /// <summary>
        /// Constant true; the Role setter still raises a change for it, so bindings re-read it.
        /// </summary>
        public Boolean ShowInUnassigned
        {
            get { return true; }
        }

        public HostDeviceTypes HostDeviceType => DeviceType.ToHostDeviceType();

        public Boolean HasRole => Role != null;

        public Boolean Ignore { get; set; }

        public GameModeTeamRoleViewModel Role
        {
            get { return GetValue(c => c.Role); }
            // Many members below (health, ammo, respawn, player mode, CanStartDead) read Role
            // without a null check, so they need a role assigned first. GetTeamNumber and
            // GetTeamColor are the ones that accept no role.
            set { SetValue(c => c.Role, value, c => c.HasRole, c => c.ShowInUnassigned, c => c.CanEditPlayerName); }
        }

        /// <summary>
        /// Host devices are the DeviceType values that carry HostDeviceAttribute;
        /// IsDeviceTypeAllowed rejects every other type.
        /// </summary>
        public Boolean IsHostDevice => DeviceType.HasAttribute(typeof(HostDeviceAttribute));

        /// <summary>
        /// The role's id, under the kind of game mode the role belongs to (custom, game mode or high
        /// volume); null under the other kinds or with no role.
        /// </summary>
        public Guid? CustomGameModeTeamRoleId => Role != null && (Role.GameModeCategory == GameModeCategory.FreePlay || Role.GameModeCategory == GameModeCategory.DraveZoCustom) ? (Guid?)Role.Id : null;

        /// <summary>
        /// The three role-id properties test distinct categories (FreePlay or DraveZoCustom,
        /// TacticalGameMode, HighVolume), so at most one of them is non-null. A Medic-category role
        /// makes all three null.
        /// </summary>
        public Guid? GameModeTeamRoleId => Role != null && Role.GameModeCategory == GameModeCategory.TacticalGameMode ? (Guid?)Role.Id : null;

        public Guid? HighVolumeGameModeTeamRoleId => Role != null && Role.GameModeCategory == GameModeCategory.HighVolume ? (Guid?)Role.Id : null;

        public Boolean IsShootingGalleryEquipment { get; private set; }

        public Int16 ShootingGalleryTeamColorId { get; private set; }

        /// <summary>
        /// The name of the phone user who brought this device into a phone-set match.
        /// </summary>
        public String PhoneUsername { get; set; }

        /// <summary>
        /// A device may go into a role only when the role does not hold it already (by Zigbee address).
        /// </summary>
        public Boolean IsSelectable(IEnumerable<HostDeviceViewModel> roleDevices) => roleDevices.All(x => x.ZigbeeAddress != ZigbeeAddress);

        /// <summary>
        /// Halves Role.Health under the TwoInchFramely flag, rounding .5 away from zero: 5 becomes
        /// 3 and 4 becomes 2. Unlike GetHealth, it does not check IsBorgHealth.
        /// </summary>
        public Int16 DifficultyHealth => DifficultyFlag.HasFlag(DifficultyFlag.TwoInchFramely) ? (Int16)Math.Round(Role.Health / 2d, MidpointRounding.AwayFromZero) : Role.Health;

        /// <summary>
        /// The role stores seconds, so 5 gives 5000; GetAutoRespawnDurationMilliseconds returns the
        /// same value.
        /// </summary>
        public Int32 AutoRespawnDurationMilliseconds => Role.AutoRespawnDuration * 1000;

        /// <summary>
        /// Decided from the role's player mode, so it needs Role set.
        /// </summary>
        public Boolean IsMedic => DamageUtility.IsHostDevicePlayerModeMedic(HostDevicePlayerMode);

        public String HostDeviceName
        {
            get { return GetValue(c => c.HostDeviceName); }
            set { SetValue(c => c.HostDeviceName, value); }
        }

        /// <summary>
        /// Recomputed from the role on every read.
        /// </summary>
        public Byte MaxRespawnCount => GetMaxRespawnCount();

        public Boolean IsServerKill { get; private set; }

        public Boolean CapturedTheFlag
        {
            get { return GetValue(c => c.CapturedTheFlag); }
            set { SetValue(c => c.CapturedTheFlag, value); }
        }

        public DeviceConnectionStatus DeviceConnectionStatus
        {
            get { return GetValue(c => c.DeviceConnectionStatus); }
            set
            {
                // Read before SetValue so the change test below compares against the prior status.
                var oldValue = DeviceConnectionStatus;
                SetValue(c => c.DeviceConnectionStatus, value, c => c.HasError);
                // Resets the failure counter for any status other than Checking, even if it equals
                // the old one. Checking keeps the count so HasError can reach the threshold.
                if (DeviceConnectionStatus != DeviceConnectionStatus.Checking) DeviceRequestAttempts = 0;

                // Publishes the event and refreshes commands only on a real change, so repeating
                // the same status sends nothing.
                if (value == oldValue) return;
                _eventHub.Publish(new UpdateDeviceConnectionStatus(this, value));
                // Called on the RelayCommand type rather than on this instance's commands, so
                // commands can re-check CanExecute against the new status.
                RelayCommand.FireCanExecuteChanged();
            }
        }

        public Int32 DeviceRequestAttempts
        {
            get { return GetValue(c => c.DeviceRequestAttempts); }
            // Both error flags depend on this count, so both are named alongside.
            set { SetValue(c => c.DeviceRequestAttempts, value, x => x.HasError, x => x.HasLoadingError); }
        }
        public Boolean WaitingOnStatus
        {
            get { return GetValue(c => c.WaitingOnStatus); }
            set { SetValue(c => c.WaitingOnStatus, value); }
        }
        /// <summary>
        /// Only slaves whose CanShoot is true.
        /// </summary>
        public IEnumerable<ISlaveDevice> SlaveDeviceShooters => SlaveDevices.Where(x => x.CanShoot);
        /// <summary>
        /// A subset of IsEntity: StressXTactical, Entity, Blackbox and Sideshow.
        /// </summary>
        public Boolean IsSmartDevice => 
            DeviceType == DeviceType.StressXTactical ||
            DeviceType == DeviceType.Entity ||
            DeviceType == DeviceType.Blackbox ||
            DeviceType == DeviceType.Sideshow;

        public Int16 GunId { get; set; }

        public Int16 Index { get; set; }

        public Boolean IsReloadingMission { get; set; }

        /// <summary>
        /// Ranked players show PlayerName; everyone else shows DeviceName, even when a custom
        /// PlayerName was typed.
        /// </summary>
        public String DeviceNameDisplay => RankedPlayerId.HasValue ? PlayerName : DeviceName;

        /// <summary>
        /// Requires Role; reading it with no role throws NullReferenceException.
        /// </summary>
        private HostDevicePlayerMode HostDevicePlayerMode => Role.PlayerMode;

        public ICommand ToggleTargetTypeCommand
        {
            get { return GetValue(c => c.ToggleTargetTypeCommand); }
            set { SetValue(c => c.ToggleTargetTypeCommand, value); }
        }

        public Boolean IsVisible
        {
            get { return GetValue(c => c.IsVisible); }
            set { SetValue(c => c.IsVisible, value); }
        }

        public Boolean IsNotAssigned
        {
            get { return GetValue(c => c.IsNotAssigned); }
            set { SetValue(c => c.IsNotAssigned, value); }
        }

        /// <summary>
        /// Add additional devices per roles here
        /// </summary>
        public Boolean CanStartDead {
            // Four game-mode and role pairs may not start dead: FreeRage instructor,
            // CaptureTheFlag commander, OneHitPanic commander and BorgTag base. Every other pair
            // returns true. Requires Role.
            get
            {
                if (Role.GameModeType == GameModeType.FreeRage && Role.RoleType == RoleType.Instructor)
                {
                    return false;
                }
                if (Role.GameModeType == GameModeType.CaptureTheFlag && Role.RoleType == RoleType.Commander)
                {
                    return false;
                }
                if (Role.GameModeType == GameModeType.OneHitPanic && Role.RoleType == RoleType.Commander)
                {
                    return false;
                }
                if (Role.GameModeType == GameModeType.BorgTag && Role.RoleType == RoleType.Base)
                {
                    return false;
                }
                return true;
            }
        }

        private void ToggleTargetType(object obj)
        {
            // Team flips to Solo; Solo, null or any other value flips to Team.
            TargetType = PelbeNo.Common.Enums.TargetType.Team.Equals(TargetType) ? PelbeNo.Common.Enums.TargetType.Solo : PelbeNo.Common.Enums.TargetType.Team;
        }

        /// <summary>
        /// Copies the armory record field by field through the property setters, so their rules
        /// still apply: a blank DeviceName, for instance, keeps the previous name.
        /// </summary>
        public void UpdateDetails(ArmoryDevice armoryDevice, Boolean updatePlayerName)
        {
            if (armoryDevice == null) return;
            Id = armoryDevice.Id;
            ZigbeeAddress = armoryDevice.ZigbeeAddress;
            ZigbeeChannel = armoryDevice.ZigbeeChannel;
            RfidAddress = armoryDevice.RfidAddress;
            InfraredAddress = armoryDevice.InfraredAddress;
            Rs485Address = armoryDevice.Rs485Address;
            MacAddress = armoryDevice.MacAddress;
            DeviceType = armoryDevice.DeviceType;
            ArmoryDeviceGroupId = armoryDevice.ArmoryDeviceGroupId;
            TargetOrder = armoryDevice.TargetOrder;
            TargetType = armoryDevice.TargetType;
            DeviceName = armoryDevice.DeviceName;
            BarracksId = armoryDevice.BarracksId;
            LastUpdated = armoryDevice.LastUpdated;
            FacilityId = armoryDevice.FacilityId;
            ApplicationVersion = armoryDevice.ApplicationVersion;
            BootloaderVersion = armoryDevice.BootloaderVersion;
            GraphicsVersion = armoryDevice.GraphicsVersion;
            AudioVersion = armoryDevice.AudioVersion;
            Mileage = armoryDevice.Mileage;
            CommunicationProcessorVersion = armoryDevice.CommunicationProcessorVersion;
            // These two have private setters and are assigned only here; Clone does not copy them.
            IsShootingGalleryEquipment = armoryDevice.IsShootingGalleryEquipment;
            ShootingGalleryTeamColorId = armoryDevice.ShootingGalleryTeamColorId;

            if (updatePlayerName)
            {
                // A blank armory PlayerName falls back to the armory DeviceName.
                PlayerName = String.IsNullOrWhiteSpace(armoryDevice.PlayerName) ? armoryDevice.DeviceName : armoryDevice.PlayerName;
                // Must follow the PlayerName assignment, whose setter marks the name dirty;
                // loading from the armory does not count as an edit.
                IsPlayerNameDirty = false;
            }
        }

        /// <summary>
        /// A null group leaves the group fields as they were. Both overloads copy the same four
        /// fields, and the Type setter also refreshes IsAccessory.
        /// </summary>
        public void UpdateGroupDetails(HostDeviceGroupViewModel hostDeviceGroupViewModel)
        {
            if (hostDeviceGroupViewModel == null)
                return;

            ArmoryDeviceGroupId = hostDeviceGroupViewModel.Id;
            GroupName = hostDeviceGroupViewModel.Name;
            Type = hostDeviceGroupViewModel.Type;
            TeamColor = hostDeviceGroupViewModel.TeamColor;
        }

        public void UpdateGroupDetails(ArmoryDeviceGroup armoryDeviceGroup)
        {
            if (armoryDeviceGroup == null)
                return;

            ArmoryDeviceGroupId = armoryDeviceGroup.Id;
            GroupName = armoryDeviceGroup.Name;
            Type = armoryDeviceGroup.Type;
            TeamColor = armoryDeviceGroup.TeamColor;
        }

        /// <summary>
        /// Clears Ignore, resets an accessory's name, then detaches from the role. With no role,
        /// only the first two steps happen.
        /// </summary>
        public void RemoveFromRole()
        {
            Ignore = false;
            // We don't ask for the weapon's players name
            if (IsAccessory) PlayerName = DeviceName;
            if (Role == null) return;
            // Removes this device from the role's own list before Role is cleared, because
            // afterwards the role is no longer reachable from here.
            Role.HostDevices.RemoveOnUi(this);
            Role = null;
        }

        /// <summary>
        /// Each slave gets the host's DifficultyFlag; friendlyFire and wipeOutGunId are passed
        /// through unchanged.
        /// </summary>
        public virtual void UpdateDamage(bool friendlyFire, bool wipeOutGunId = true)
        {
            foreach (var slave in SlaveDevices)
            {
                slave.UpdateDamage(friendlyFire, DifficultyFlag, wipeOutGunId);
            }
        }

        /// <summary>
        /// Merges a report into SlaveDevices by DeviceId: unknown IDs become new view models, known
        /// ones are updated in place, and IDs missing from the report are removed.
        /// </summary>
        public void UpdateSlaveDevices(IEnumerable<ISlaveDeviceData> reportedSlaveDevices, List<IArmoryDevice> armoryDevices = null)
        {
            // A report that arrives during a merge is dropped, not queued.
            if (_isUpdatingSlaveDevices) return;
            if (reportedSlaveDevices == null)
            {
                // Null means no slaves. The clear runs through UiThread and does not set the
                // guard.
                UiThread.Invoke(() =>
                {
                    SlaveDevices.Clear();
                    OnPropertyChanged(c => c.SlaveDevicesWithoutSelf);
                });
            }
            else
            {
                _isUpdatingSlaveDevices = true;
                // Uses every reported entry, of any type, to decide which devices stay. An entry
                // of a third type keeps its ID alive but creates nothing.
                var devicesToRemove = SlaveDevices.Where(x => reportedSlaveDevices.All(r => r.DeviceId != x.DeviceId)).ToList();
                var devicesToAdd = new List<SlaveDeviceViewModel>();

                // Status replies carry health flags and a version. The tooltip shows the
                // low-battery warning first, then lost communication, then the version string.
                foreach (var reportedSlaveDevice in reportedSlaveDevices.OfType<ClientHostSyncedStatusResponse.DeviceStatus>())
                {
                    var slaveDeviceViewModel = SlaveDevices.FirstOrDefault(x => x.DeviceId == reportedSlaveDevice.DeviceId);
                    if (slaveDeviceViewModel == null)
                    {
                        slaveDeviceViewModel = new SlaveDeviceViewModel(this, reportedSlaveDevice.DeviceId, reportedSlaveDevice.DeviceType)
                        {
                            HasCommunicationError = reportedSlaveDevice.HasCommunicationError,
                            HasLowBattery = reportedSlaveDevice.HasLowBattery,
                            ToolTipDisplay = reportedSlaveDevice.HasLowBattery ? DisplayResources.DeviceLowBatteryWarning
                                : reportedSlaveDevice.HasCommunicationError ? DisplayResources.CommunicationLostCheckDevice
                                : reportedSlaveDevice.VersionString
                        };
                        // Armory records hold a slave's ID as 8 uppercase hex digits, so DeviceId
                        // 6699 matches InfraredAddress "00001A2B". Only newly created view models
                        // get a name this way.
                        var armoryDevice = armoryDevices?.FirstOrDefault(x => x.InfraredAddress == reportedSlaveDevice.DeviceId.ToString("X8"));
                        if (armoryDevice != null) slaveDeviceViewModel.DeviceName = armoryDevice.DeviceName;
                        devicesToAdd.Add(slaveDeviceViewModel);
                    }
                    else
                    {
                        slaveDeviceViewModel.DeviceType = reportedSlaveDevice.DeviceType;
                        slaveDeviceViewModel.HasCommunicationError = reportedSlaveDevice.HasCommunicationError;
                        slaveDeviceViewModel.HasLowBattery = reportedSlaveDevice.HasLowBattery;
                        slaveDeviceViewModel.ToolTipDisplay = reportedSlaveDevice.HasLowBattery ? DisplayResources.DeviceLowBatteryWarning
                            : reportedSlaveDevice.HasCommunicationError ? DisplayResources.CommunicationLostCheckDevice
                            : reportedSlaveDevice.VersionString;
                    }
                    // The entry flagged IsSender carries the host's own version.
                    if (reportedSlaveDevice.IsSender) ApplicationVersion = reportedSlaveDevice.VersionString;
                }

                // Registration entries carry a SubType instead of status flags.
                foreach (var reportedSlaveDevice in reportedSlaveDevices.OfType<ClientDeviceRegistration.SlaveDevice>())
                {
                    var slaveDeviceViewModel = SlaveDevices.FirstOrDefault(x => x.DeviceId == reportedSlaveDevice.DeviceId);
                    if (slaveDeviceViewModel == null)
                    {
                        slaveDeviceViewModel = new SlaveDeviceViewModel(this, reportedSlaveDevice.DeviceId, reportedSlaveDevice.DeviceType, reportedSlaveDevice.SubType);
                        var armoryDevice = armoryDevices?.FirstOrDefault(x => x.InfraredAddress == reportedSlaveDevice.DeviceId.ToString("X8"));
                        if (armoryDevice != null) slaveDeviceViewModel.DeviceName = armoryDevice.DeviceName;
                        devicesToAdd.Add(slaveDeviceViewModel);
                    }
                    else
                    {
                        slaveDeviceViewModel.SubType = reportedSlaveDevice.SubType;
                        slaveDeviceViewModel.DeviceType = reportedSlaveDevice.DeviceType;
                    }
                }
                // Additions and removals are applied together at the end, after all lookups are
                // done.
                AssignSlaveDevices(devicesToAdd, devicesToRemove);
            }
        }

        /// <summary>
        /// Removes first, then adds, then notifies, and clears the guard last.
        /// </summary>
        private void AssignSlaveDevices(List<SlaveDeviceViewModel> newSlaveDevices, List<SlaveDeviceViewModel> devicesToRemove)
        {
            // Skips any new entry whose DeviceId is already in SlaveDevices.
            var devicesToAdd = newSlaveDevices.Where(newSlaveDevice => SlaveDevices.All(x => x.DeviceId != newSlaveDevice.DeviceId)).ToList();
            if (devicesToRemove.Any()) SlaveDevices.RemoveRange(devicesToRemove);
            if (devicesToAdd.Any()) SlaveDevices.AddRange(devicesToAdd);

            OnPropertyChanged(c => c.SlaveDevicesWithoutSelf);
            _isUpdatingSlaveDevices = false;
        }

        /// <summary>
        /// MAC targets get an RS485 adjust command that flickers the LED red and knocks the
        /// speaker, and other devices get a Zigbee beep. With no address, nothing is sent.
        /// </summary>
        protected void Ping()
        {
            if (DeviceType == DeviceType.MAC)
            {
                new ServerTargetAdjust(Rs485Address)
                {
                    IRState = IRState.LeaveOn,
                    LEDMode = PelbeNo.IO.Ports.RS485.Target.Enums.LEDMode.FlickerRed,
                    LEDParameter = 1,
                    SpeakerMode = PelbeNo.IO.Ports.RS485.Target.Enums.SpeakerMode.Knock,
                    SpeakerParamater = 1
                }.Send();
            }
            else if (!String.IsNullOrEmpty(CurrentZigbeeAddress))
            {
                new ServerBeep(CurrentZigbeeAddress).Send();
            }
        }

        /// <summary>
        /// HostDeviceError forces Checking; otherwise Checking becomes OK and any other status is
        /// kept. For example, Disconnected without an error stays Disconnected.
        /// </summary>
        public void UpdateFromExternalStatus(ExternalUpdateStatusEventArgs args)
        {
            var newConnectionStatus = args.HostDeviceError ? 
                DeviceConnectionStatus.Checking : 
                DeviceConnectionStatus == DeviceConnectionStatus.Checking ? DeviceConnectionStatus.OK :
                DeviceConnectionStatus;
            DeviceConnectionStatus = newConnectionStatus;
            if (DeviceConnectionStatus != DeviceConnectionStatus.Checking) DeviceRequestAttempts = 0;
        }

        /// <summary>
        /// Copies host fields from the IsSender entry and merges the slaves. UpdateSlaveDevices
        /// runs once per DeviceStatus entry with the whole list, and since the guard clears within
        /// each call, every run completes. With no DeviceStatus entries, nothing changes.
        /// </summary>
        public void UpdateVersion(ClientHostSyncedStatusResponse message, List<IArmoryDevice> armoryDevices = null)
        {
            foreach (var senderDevice in message.DeviceStatuses.OfType<ClientHostSyncedStatusResponse.DeviceStatus>())
            {
                if (senderDevice.IsSender)
                {
                    Version = senderDevice.VersionString;
                    HasCommunicationError = senderDevice.HasCommunicationError;
                    HasLowBattery = senderDevice.HasLowBattery;
                    // SlaveDevicesWithoutSelf compares against the DeviceId set here.
                    DeviceId = senderDevice.DeviceId;
                }
                UpdateSlaveDevices(message.DeviceStatuses, armoryDevices);
            }
        }
        
        /// <summary>
        /// Sets the status first, so its event fires, then sends the mobile service a summary that
        /// combines host and slave flags.
        /// </summary>
        public void SetDeviceConnectionStatus(DeviceConnectionStatus status)
        {
            DeviceConnectionStatus = status;

            if (SlaveDevices == null || _mobilePushService == null) return;

            // Counts if the host or any slave reports the condition.
            var hasLowBattery = HasLowBattery || SlaveDevices.Any(x => x.HasLowBattery);
            var hasCommunicationError = HasCommunicationError || SlaveDevices.Any(x => x.HasCommunicationError);
            // Headband and vest groups come from the static type lists below. A slave of any other
            // type counts only toward the combined flags.
            var headSlaveDevices = SlaveDevices.Where(x => _headbandDeviceTypes.Contains(x.DeviceType)).ToList();
            var bodySlaveDevices = SlaveDevices.Where(x => _vestDeviceTypes.Contains(x.DeviceType)).ToList();

            _mobilePushService.ForceDevicePingerStatus(new ForceDevicePingerStatusTransportModel
            {
                Status = DeviceConnectionStatus,
                HostAddress = ZigbeeAddress,
                HostDeviceVersion = Version,

                HasError = HasError,
                HasLoadingError = HasLoadingError,

                HasLowBattery = hasLowBattery,
                HasLowBatteryHeadband = headSlaveDevices.Any(x => x.HasLowBattery),
                HasLowBatteryVest = bodySlaveDevices.Any(x => x.HasLowBattery),

                HasCommunicationError = hasCommunicationError,
                HasHeadbandError = headSlaveDevices.Any(x => x.HasCommunicationError),
                HasVestError = bodySlaveDevices.Any(x => x.HasCommunicationError),
            });
        }

        public void SendStatusRequest()
        {
            // For MAC devices, this checks the RS485 address.
            if (String.IsNullOrEmpty(CurrentZigbeeAddress)) return;
            // MAC devices get an RS485 ping; other devices get a Zigbee request for battery,
            // status, version and date-time.
            if (DeviceType == DeviceType.MAC) new PelbeNo.IO.Ports.RS485.Target.Commands.ServerPing(Rs485Address, 1).Send();
            else new ServerStatusRequest(CurrentZigbeeAddress, StatusRequestFlags.BatteryAndStatus | StatusRequestFlags.VersionAndDateTime).Send();
        }

        /// <summary>
        /// SetDeviceConnectionStatus uses these lists to split slave flags into headband and vest
        /// groups.
        /// </summary>
        static List<DeviceType> _headbandDeviceTypes = new List<DeviceType>() { DeviceType.DetonationChallenge, DeviceType.Headgear };
        static List<DeviceType> _vestDeviceTypes = new List<DeviceType>() { DeviceType.HitGunWithSound, DeviceType.MiniHitCenter };

        /// <summary>
        /// Builds the match record, converting each slave with ToMatchSlaveDevice.
        /// </summary>
        public MatchHostDevice ToMatchHostDevice()
        {
            var hostDevice = new MatchHostDevice()
            {
                ZigbeeAddress = ZigbeeAddress,
                PlayerName = PlayerName,
                RankedPlayerId = RankedPlayerId,
                DeviceType = DeviceType,
                DifficultyFlag = DifficultyFlag,
                IsMember = IsMember,
                MatchSlaveDevices = new List<MatchSlaveDevice>()
            };
            if (DeviceType == DeviceType.MAC)
            {
                // MAC devices are stored under their RS485 address in the ZigbeeAddress field.
                hostDevice.ZigbeeAddress = Rs485Address;
            }
            hostDevice.MatchSlaveDevices.AddRange(SlaveDevices.Select(x => x.ToMatchSlaveDevice()).ToList());

            return hostDevice;
        }

        public int CompareTo(object obj)
        {
            // Anything that is not a HostDeviceViewModel, null included, compares as equal (0).
            if (obj is HostDeviceViewModel viewModel) return CompareTo(viewModel);
            return 0;
        }

        public int CompareTo(HostDeviceViewModel other)
        {
            // Ordinal comparison is case-sensitive by code point, so "Zeta" sorts before "alpha"
            // because 'Z' is 90 and 'a' is 97.
            return String.CompareOrdinal(DeviceName, other.DeviceName);
        }

        /// <summary>
        /// The new instance keeps the same Id, so Equals treats it as the same device. Role is
        /// shared by reference, and the clone holds its own event subscription.
        /// </summary>
        public HostDeviceViewModel Clone()
        {
            // Initializer order matters. IsPlayerNameDirty = false comes after PlayerName and
            // clears the mark that setter sets. Assigning DeviceConnectionStatus publishes an
            // UpdateDeviceConnectionStatus event for the clone whenever it differs from Checking.
            HostDeviceViewModel hostDeviceViewModel = new HostDeviceViewModel
            {
                IsSelected = IsSelected,
                Id = Id,
                Role = Role,
                DeviceName = DeviceName,
                ApplicationVersion = ApplicationVersion,
                ArmoryDeviceGroupId = ArmoryDeviceGroupId,
                AudioVersion = AudioVersion,
                BarracksId = BarracksId,
                BootloaderVersion = BootloaderVersion,
                CommunicationProcessorVersion = CommunicationProcessorVersion,
                DeviceType = DeviceType,
                DifficultyFlag = DifficultyFlag,
                IsMember = IsMember,
                FacilityId = FacilityId,
                GraphicsVersion = GraphicsVersion,
                GroupName = GroupName,
                Ignore = Ignore,
                InfraredAddress = InfraredAddress,
                Type = Type,
                LastUpdated = LastUpdated,
                Level = Level,
                MacAddress = MacAddress,
                Mileage = Mileage,
                PictureDateTime = PictureDateTime,
                PlayerName = PlayerName,
                RankedPlayerId = RankedPlayerId,
                RfidAddress = RfidAddress,
                Rs485Address = Rs485Address,
                SkillLevel = SkillLevel,
                TargetOrder = TargetOrder,
                TargetType = TargetType,
                TeamColor = TeamColor,
                ZigbeeAddress = ZigbeeAddress,
                ZigbeeChannel = ZigbeeChannel,
                IsPlayerNameDirty = false,
                DisableHandicap = DisableHandicap,
                EnableSmgEasyReload = EnableSmgEasyReload,
                Status = Status,
                DeviceConnectionStatus = DeviceConnectionStatus,
                GunId = GunId
            };
            // Slaves are cloned with the new host as their parent and placed in a new collection.
            hostDeviceViewModel.SlaveDevices = new ObservableCollection<SlaveDeviceViewModel>(SlaveDevices.Select(x => x.Clone(hostDeviceViewModel)).ToList());
            return hostDeviceViewModel;
        }

        /// <summary>
        /// Borg-health roles return full health regardless of difficulty. Otherwise TwoInchFramely
        /// halves it with rounding away from zero, so 7 gives 4.
        /// </summary>
        public Int16 GetHealth()
        {
            if (Role.IsBorgHealth)
            {
                return Role.Health;
            }
            if (DifficultyFlag.HasFlag(DifficultyFlag.TwoInchFramely))
            {
                return (Int16)Math.Round(Role.Health / 2d, MidpointRounding.AwayFromZero);
            }
            return Role.Health;
        }

        /// <summary>
        /// Returns the same value as GetHealth.
        /// </summary>
        public Int16 GetRespawnHealth()
        {
            return GetHealth();
        }

        public Int32 GetAutoRespawnDurationMilliseconds()
        {
            return Role.AutoRespawnDuration * 1000;
        }

        public Int16 GetAmmoValue()
        {
            // Values below 1 give 0, which GetHostDeviceAmmoSettings reads as unlimited.
            return (Int16)(Role.Ammo >= 1 ? Role.Ammo : 0);
        }

        public IHostDeviceAmmo GetHostDeviceAmmoSettings(Byte dbMagazineCapacity)
        {
            // Zero ammo means unlimited, so the total becomes UInt16.MaxValue, 65535.
            var totalAmmo = GetAmmoValue() > 0 ? (UInt16)GetAmmoValue() : UInt16.MaxValue;

            // Zero capacity means no magazine limit, so it becomes Byte.MaxValue, 255.
            var heroAmmo = dbMagazineCapacity > 0 ? dbMagazineCapacity : Byte.MaxValue;

            // With ammo 100 and capacity 30, the magazine holds 30 of 100. With ammo 20, it holds
            // 20. With ammo 0 and capacity 0, it holds 255 of 65535. Starting, respawn and max
            // ammo all equal the total.
            return new AmmoViewModel
            {
                MagazineCapacity = heroAmmo,
                RoundsInMagazine = totalAmmo > heroAmmo ? heroAmmo : (Int16)totalAmmo,
                StartingAmmo = totalAmmo,
                RespawnAmmo = totalAmmo,
                MaxAmmo = totalAmmo,
            };
        }

        /// <summary>
        /// Values below 1 give 0.
        /// </summary>
        public Byte GetMagazineAmmoValue()
        {
            return (Byte)(Role.Ammo >= 1 ? Role.Ammo : 0);
        }

        /// <summary>
        /// Needs Role set, through HostDevicePlayerMode.
        /// </summary>
        public UInt32 GetAutoShootMilliseconds()
        {
            return DamageUtility.ToAutoShootMilliseconds(HostDevicePlayerMode);
        }

        public Byte GetMaxRespawnCount()
        {
            // The role's lives count, converted by LivesToRespawns and cast to Byte.
            return (Byte)Role.LivesToRespawns();
        }

        public Byte GetTeamNumber()
        {
            // 0 when there is no role.
            return Role == null ? (Byte)0 : Role.TeamNumber;
        }

        public TeamColor GetTeamColor()
        {
            // NoTeam when there is no role or the role has no color.
            return Role?.RoleTeamColor ?? TeamColor.NoTeam;
        }

        public Boolean IsRolePlayerModeNotNormal()
        {
            return HostDevicePlayerMode != HostDevicePlayerMode.Normal;
        }

        public Boolean IsDeviceTypeAllowed(GameModeCategory? category)
        {
            // A null category or a non-host device type is never allowed.
            if (category == null || IsHostDevice == false) return false;

            switch ((GameModeCategory)category)
            {
                // Tactical categories accept device types that carry TacticalAttribute or
                // DraveZoAttribute.
                case GameModeCategory.Production:
                case GameModeCategory.Medic:
                case GameModeCategory.Assault:
                case GameModeCategory.Support:
                case GameModeCategory.Sniper:
                case GameModeCategory.MilSim:
                case GameModeCategory.Weapons:
                    return DeviceType.HasAttribute(typeof(TacticalAttribute)) || DeviceType.HasAttribute(typeof(DraveZoAttribute));
                // Fun accepts device types that carry TargetAttribute. Any other category falls
                // through to false.
                case GameModeCategory.Fun:
                    return DeviceType.HasAttribute(typeof(TargetAttribute));
            }

            return false;
        }

        public void FilterDeviceVisibility(bool showErrorDevicesOnly)
        {
            // Unassigned devices are always hidden. Assigned ones are hidden only when the error
            // filter is on and HasError is false; for example, an assigned OK device with the
            // filter on is hidden.
            IsVisible = !IsNotAssigned && (!showErrorDevicesOnly || HasError);
        }

        public void ReloadMatchAndStart(IBaseExecutorContext executionContext, Boolean withStart)
        {
            // Medic-category roles are skipped. IsReloadingMission stays true until the background
            // loader finishes, and the loader is disposed on leaving the using block.
            if (Role?.GameModeCategory == GameModeCategory.Medic) return;

            IsReloadingMission = true;
            // The method returns before the load runs, so IsReloadingMission is how callers see it
            // finish.
            ThreadPool.QueueUserWorkItem((w) =>
            {
                using (var loader = StrategyFactory.BuildForReload(executionContext, this, withStart))
                {
                    loader.Execute();
                }
                IsReloadingMission = false;
            });
        }

        public void BuildForLiveLoadAndExecute(IBaseExecutorContext executionContext, Boolean isLiveMatch)
        {
            // Same pattern as ReloadMatchAndStart, but using the live-load strategy.
            if (Role?.GameModeCategory == GameModeCategory.Medic) return;

            IsReloadingMission = true;
            ThreadPool.QueueUserWorkItem(w =>
            {
                using (var loader = StrategyFactory.BuildForLiveLoad(executionContext, this, isLiveMatch))
                {
                    loader.Execute();
                }
                IsReloadingMission = false;
            });
        }

        public void OnMatchComplete()
        {
            // Stops this instance receiving external status updates once the match ends.
            _eventHub.Unsubscribe<ExternalUpdateStatusEventArgs>(OnExternalStatusUpdate);
        }

        private void OnExternalStatusUpdate(ExternalUpdateStatusEventArgs args)
        {
            // Matches on ZigbeeAddress alone, for MAC devices too.
            if (args.ZigbeeAddress == ZigbeeAddress) UpdateFromExternalStatus(args);
        }

        public bool Equals(HostDeviceViewModel other)
        {
            // Null is never equal.
            return other != null && Id.Equals(other.Id);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as HostDeviceViewModel);
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        /// <summary>
        /// Takes only the address and name from the chosen device. A blank name is ignored by the
        /// setter, so the old one stays.
        /// </summary>
        public void SwapGear(HostDeviceViewModel selectedHostDevice)
        {
            ZigbeeAddress = selectedHostDevice.ZigbeeAddress;
            DeviceName = selectedHostDevice.DeviceName;
        }

        protected override void Dispose(bool disposing)
        {
            // Base disposal runs first, then the event subscription is removed.
            base.Dispose(disposing);
            _eventHub.Unsubscribe<ExternalUpdateStatusEventArgs>(OnExternalStatusUpdate);
        }
    }
}
