/*
 * View model for one player's reservation on the equipment-assignment screen, built either from a
 * facility session reservation or from an unranked group player. It tracks the player's pairing
 * with a host device through SyncStatus, moving between NoDevice, Syncing and Synced via
 * StartSyncing, MarkSynced, StopSyncing and ClearSync. It pushes the player's name and team color,
 * or a beep, to the device over Zigbee commands when the device type carries
 * PreloadInfoSupportAttribute. The handicap and SMG easy reload toggles call the web API on a
 * thread-pool thread, with a busy flag per setting, and flip local state only when the call
 * reports success.
 */
using TalroDor.Common.Enums;
using TalroDor.Common.Interfaces;
using TalroDor.Desktop.ViewModels.EventArguments;
using TalroDor.Desktop.ViewModels.Helpers;
using TalroDor.Web.Data.Client.Helpers;
using System;
using System.Threading;
using System.Windows.Input;
using System.Windows.Media;
using PelbeNo.Common;
using PelbeNo.Common.Attributes;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Utility;
using PelbeNo.IO.Ports.Services;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using PelbeNo.Windows.Commands;
using UTC = PelbeNo.Common.Enums.TeamColor;
using TalroDor.Web.Data.TransferModels;
using TalroDor.Web.Data.Models;
using PelbeNo.IO.Ports;

namespace TalroDor.Desktop.ViewModels
{
    public class EquipmentAssignmentReservationViewModel : BaseReservationViewModel, IReservation, ISessionReservation
    {
        /// <summary>
        /// Level at and above which the handicap is forced off and cannot be adjusted: a level 4
        /// player keeps model.DisableHandicap and may toggle it, while a level 5 player gets
        /// DisabledHandicap true and CanAdjustHandicap false.
        /// </summary>
        const int DisabledHandicapPlayerLevel = 5;

        /// <summary>
        /// Created only for ranked players and null otherwise, so FaceImageSource yields null for
        /// unranked players.
        /// </summary>
        private readonly PlayerImageHelper _playerImageHelper;
        /// <summary>
        /// Both services are resolved from the container here, and the unranked constructor
        /// resolves them again; readonly fields may be reassigned inside a constructor.
        /// </summary>
        private readonly IEventHub _eventHub = Container.GetObject<IEventHub>();
        private readonly IFentetroCommunicatorCollectionService _fentetroCommunicatorCollectionService = Container.GetObject<IFentetroCommunicatorCollectionService>();

        #region Constructors

        public EquipmentAssignmentReservationViewModel(FacilitySessionReservationTransportModel model) : base(model)
        {
            this.FacilitySessionReservationId = model.FacilitySessionReservationId;

            // DisabledHandicap is forced true by level alone, and is otherwise taken from the
            // reservation's own flag.
            DisabledHandicap = model.UserLevel >= DisabledHandicapPlayerLevel || model.DisableHandicap;
            CanAdjustHandicap = model.UserLevel < DisabledHandicapPlayerLevel;
            SmgEasyReloadEnabled = model.EnableSmgEasyReload;

            // Commands are created after the handicap and reload state are set, because their
            // CanExecute predicates read that state.
            InitalizeCommands();

            IsRankedPlayer = model.IsRankedPlayer;

            // UserId, PictureDateTime and UserName come from the base constructor, so the image
            // helper can be built here; the subscription lets a finished picture download refresh
            // the bound face image.
            if (IsRankedPlayer)
            {
                _eventHub.Subscribe<PlayerPictureDownloadCompletedEventArgs>(OnPlayerPictureDownloadCompletedEventArgs);
                _playerImageHelper = new PlayerImageHelper(this.UserId, this.PictureDateTime, this.UserName);
            }
        }

        /// <summary>
        /// An unranked player may already hold a device, so the device address, name and type come
        /// from the group player model.
        /// </summary>
        public EquipmentAssignmentReservationViewModel(UnrankedSessionGroupPlayer model) : base(model)
        {
            _eventHub = Container.GetObject<IEventHub>();
            _fentetroCommunicatorCollectionService = Container.GetObject<IFentetroCommunicatorCollectionService>();
            this.FacilitySessionReservationId = model.Id;

            HostDeviceAddress = model.HostAddress;
            HostDeviceName = model.HostDeviceName;
            HostDeviceType = (DeviceType)model.HostDeviceTypeId;
            // The stored type id is cast to DeviceType; None yields NoDevice and any other type is
            // treated as already Synced, so ClearSyncCommand is enabled at once.
            SyncStatus = HostDeviceType == DeviceType.None ? SyncStatus.NoDevice : SyncStatus.Synced;

            // Unranked players always start with the handicap disabled and easy reload off, yet
            // the handicap toggle stays available.
            DisabledHandicap = true;
            CanAdjustHandicap = true;
            SmgEasyReloadEnabled = false;

            // No picture subscription is made here, so _playerImageHelper stays null.
            InitalizeCommands();
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// The command to execute when we need to clear the sync
        /// </summary>
        public ICommand ClearSyncCommand
        {
            get { return GetValue<EquipmentAssignmentReservationViewModel, ICommand>(c => c.ClearSyncCommand); }
            set { SetValue<EquipmentAssignmentReservationViewModel, ICommand>(c => c.ClearSyncCommand, value); }
        }

        /// <summary>
        /// The command to execute when we need to start a manual sync
        /// </summary>
        public ICommand StartManualSyncCommand
        {
            get { return GetValue<EquipmentAssignmentReservationViewModel, ICommand>(c => c.StartManualSyncCommand); }
            set { SetValue<EquipmentAssignmentReservationViewModel, ICommand>(c => c.StartManualSyncCommand, value); }
        }

        /// <summary>
        /// The command to execute to toggle if this player is selected
        /// </summary>
        public ICommand ToggleSelectedCommand
        {
            get { return GetValue<EquipmentAssignmentReservationViewModel, ICommand>(c => c.ToggleSelectedCommand); }
            set { SetValue<EquipmentAssignmentReservationViewModel, ICommand>(c => c.ToggleSelectedCommand, value); }
        }

        /// <summary>
        /// The command to execute to toggle the handicap for this player
        /// </summary>
        public ICommand ToggleHandicapCommand
        {
            get { return GetValue<EquipmentAssignmentReservationViewModel, ICommand>(c => c.ToggleHandicapCommand); }
            set { SetValue<EquipmentAssignmentReservationViewModel, ICommand>(c => c.ToggleHandicapCommand, value); }
        }

        /// <summary>
        /// The command to execute to toggle the SMG easy reload for this player
        /// </summary>
        public ICommand ToggleSmgEasyReloadCommand
        {
            get { return GetValue<EquipmentAssignmentReservationViewModel, ICommand>(c => c.ToggleSmgEasyReloadCommand); }
            set { SetValue<EquipmentAssignmentReservationViewModel, ICommand>(c => c.ToggleSmgEasyReloadCommand, value); }
        }

        /// <summary>
        /// This command is executed when we want to assign devices to the session
        /// </summary>
        public ICommand AssignDevicesCommand
        {
            get { return GetValue<EquipmentAssignmentReservationViewModel, ICommand>(c => c.AssignDevicesCommand); }
            set { SetValue<EquipmentAssignmentReservationViewModel, ICommand>(c => c.AssignDevicesCommand, value); }
        }

        /// <summary>
        /// If this reservation is selected
        /// </summary>
        public bool IsSelected
        {
            get { return GetValue<EquipmentAssignmentReservationViewModel, bool>(c => c.IsSelected); }
            set { SetValue<EquipmentAssignmentReservationViewModel, bool>(c => c.IsSelected, value); }
        }

        /// <summary>
        /// If we can adjust this player's handicap
        /// </summary>
        public bool CanAdjustHandicap
        {
            get { return GetValue<EquipmentAssignmentReservationViewModel, bool>(c => c.CanAdjustHandicap); }
            set { SetValue<EquipmentAssignmentReservationViewModel, bool>(c => c.CanAdjustHandicap, value); }
        }

        /// <summary>
        /// If we are currently toggling the handicap
        /// </summary>
        public bool TogglingHandicap
        {
            get { return GetValue<EquipmentAssignmentReservationViewModel, bool>(c => c.TogglingHandicap); }
            set { SetValue<EquipmentAssignmentReservationViewModel, bool>(c => c.TogglingHandicap, value); }
        }

        /// <summary>
        /// If we are currently toggling the SMG easy reload
        /// </summary>
        public bool TogglingSmgEasyReload
        {
            get { return GetValue<EquipmentAssignmentReservationViewModel, bool>(c => c.TogglingSmgEasyReload); }
            set { SetValue<EquipmentAssignmentReservationViewModel, bool>(c => c.TogglingSmgEasyReload, value); }
        }

        /// <summary>
        /// The player's color team assignment
        /// </summary>
        public EquipmentAssignmentTeamViewModel Team
        {
            get { return GetValue<EquipmentAssignmentReservationViewModel, EquipmentAssignmentTeamViewModel>(c => c.Team); }
            set { SetValue<EquipmentAssignmentReservationViewModel, EquipmentAssignmentTeamViewModel>(c => c.Team, value); }
        }

        /// <summary>
        /// The name of the device in a previous session
        /// </summary>
        public string PreviousSessionHostDeviceName
        {
            get { return GetValue<EquipmentAssignmentReservationViewModel, string>(c => c.PreviousSessionHostDeviceName); }
            // Raises a change for ShowPreviousSessionDevice as well, since that flag depends on
            // all three previous-session values.
            set { SetValue<EquipmentAssignmentReservationViewModel, string>(c => c.PreviousSessionHostDeviceName, value, c => c.ShowPreviousSessionDevice); }
        }

        /// <summary>
        /// The type of the device in a previous session
        /// </summary>
        public DeviceType? PreviousSessionHostDeviceType
        {
            get { return GetValue<EquipmentAssignmentReservationViewModel, DeviceType?>(c => c.PreviousSessionHostDeviceType); }
            set { SetValue<EquipmentAssignmentReservationViewModel, DeviceType?>(c => c.PreviousSessionHostDeviceType, value, c => c.ShowPreviousSessionDevice); }
        }

        /// <summary>
        /// The team color of this player in the previous session
        /// </summary>
        public TeamColor? PreviousSessionTeamColor
        {
            get { return GetValue<EquipmentAssignmentReservationViewModel, TeamColor?>(c => c.PreviousSessionTeamColor); }
            set { SetValue<EquipmentAssignmentReservationViewModel, TeamColor?>(c => c.PreviousSessionTeamColor, value, c => c.ShowPreviousSessionDevice); }
        }

        /// <summary>
        /// True only when name, team color and device type from the previous session are all set;
        /// ClearPreviousSessionDetails makes it false again.
        /// </summary>
        public bool ShowPreviousSessionDevice => PreviousSessionHostDeviceName != null && PreviousSessionTeamColor != null && PreviousSessionHostDeviceType != null;
        /// <summary>
        /// Falls back to Blue when no team is assigned, for example after ClearTeam;
        /// SendActivePreloadInformation sends this color to the device.
        /// </summary>
        public PelbeNo.Common.Enums.TeamColor TeamColor => Team?.TeamColor ?? PelbeNo.Common.Enums.TeamColor.Blue;
        public bool HasHostDevice => HostDeviceType != PelbeNo.Common.Enums.DeviceType.None;
        public string FaceImageSource => _playerImageHelper?.TryGetFaceImageSource();
        /// <summary>
        /// The pack path is built from the level, so a level 12 player gets r12.png.
        /// </summary>
        public string RankImageSource => $"/TalroDor.Desktop;component/Resources/Images/Ranks/r{this.UserLevel}.png";
        public bool HasFrillies => UserLevel >= 25;
        /// <summary>
        /// Silver shows for levels 25 through 44 and gold from 45 up, so level 30 shows silver only
        /// and level 50 shows gold only.
        /// </summary>
        public bool ShowSilverFrillies => UserLevel >= 25 && !ShowGoldFrillies;
        public bool ShowGoldFrillies => UserLevel >= 45;

        #endregion

        /// <summary>
        /// Identifies the reservation in the web API toggle calls; set from
        /// FacilitySessionReservationId or from the group player's Id.
        /// </summary>
        private Guid FacilitySessionReservationId { get; }

        /// <summary>
        /// ClearSync can run only while Synced, the handicap toggle only while CanAdjustHandicap is
        /// true, and the reload toggle only while CanEnableSmgEasyReload is true.
        /// </summary>
        private void InitalizeCommands()
        {
            ClearSyncCommand = new RelayCommand(p => ClearSync(), p => SyncStatus == SyncStatus.Synced);
            ToggleSelectedCommand = new RelayCommand(p => IsSelected = !IsSelected);
            ToggleHandicapCommand = new RelayCommand(p => ToggleHandicap(), p => CanAdjustHandicap);
            ToggleSmgEasyReloadCommand = new RelayCommand(p => ToggleSmgEasyReload(), p => CanEnableSmgEasyReload);
        }

        /// <summary>
        /// Raising the change makes the binding read FaceImageSource again, which asks the helper
        /// for the now-available image.
        /// </summary>
        private void OnPlayerPictureDownloadCompletedEventArgs(PlayerPictureDownloadCompletedEventArgs obj)
        {
            OnPropertyChanged(nameof(FaceImageSource));
        }

        /// <summary>
        /// Besides the base state, the Team view model is dropped, so TeamColor falls back to Blue.
        /// </summary>
        public override void ClearTeam()
        {
            base.ClearTeam();
            this.Team = null;
        }

        public void ClearPreviousSessionDetails()
        {
            PreviousSessionHostDeviceName = null;
            PreviousSessionHostDeviceType = null;
            PreviousSessionTeamColor = null;
        }

        /// <summary>
        /// Sends zigbee command to server device
        /// </summary>
        /// <param name="username"></param>
        /// <param name="color"></param>
        public void SendPreloadInfo(string username, UTC color)
        {
            // Nothing is sent without an address or when the device type lacks the preload
            // attribute; a null username is sent as an empty string.
            if (!string.IsNullOrEmpty(HostDeviceAddress) && HostDeviceType.HasAttribute(typeof(PreloadInfoSupportAttribute)))
            {
                new ServerPreloadInfo(HostDeviceAddress, username ?? string.Empty, color).SendRepeated();
            }
        }

        /// <summary>
        /// Clears the preload information on the server device
        /// </summary>
        public void ClearPreloadInfo()
        {
            if (!string.IsNullOrEmpty(HostDeviceAddress) && HostDeviceType.HasAttribute(typeof(PreloadInfoSupportAttribute)))
            {
                // Clearing sends an empty name with a white LED color instead of the team color.
                new ServerPreloadInfo(HostDeviceAddress, string.Empty, LedColor.White).SendRepeated();
            }
        }

        /// <summary>
        /// Clear the current sync data
        /// </summary>
        public void ClearSync()
        {
            // Must run before the address and type are reset, since ClearPreloadInfo reads both to
            // decide whether and where to send.
            ClearPreloadInfo();

            this.HostDeviceAddress = null;
            this.HostDeviceBrush = Brushes.Transparent;
            this.HostDeviceType = DeviceType.None;
            this.SyncStatus = SyncStatus.NoDevice;
            this.HostDeviceName = null;
        }

        /// <summary>
        /// Clears any existing syncs and sets the state to syncing
        /// </summary>
        /// <returns>If we are in a valid state to start syncing, or not</returns>
        public bool StartSyncing()
        {
            // Any existing device is released first, including its preload data, and the result is
            // always true.
            ClearSync();

            this.SyncStatus = SyncStatus.Syncing;

            return true;
        }

        /// <summary>
        /// Marks the current device as synced
        /// </summary>
        /// <param name="hostAddress"></param>
        /// <param name="hostDeviceBrush"></param>
        /// <param name="hostDeviceType"></param>
        /// <param name="hostDeviceName"></param>
        public void MarkSynced(string hostAddress, Brush hostDeviceBrush, DeviceType hostDeviceType, string hostDeviceName)
        {
            // Called once a device has been matched; it stores the device details and moves the
            // status straight to Synced.
            this.HostDeviceAddress = hostAddress;
            this.HostDeviceBrush = hostDeviceBrush;
            this.HostDeviceType = hostDeviceType;
            this.SyncStatus = SyncStatus.Synced;
            this.HostDeviceName = hostDeviceName;
        }

        /// <summary>
        /// Stops syncing
        /// </summary>
        public void StopSyncing()
        {
            // Only an in-progress sync is cancelled; a Synced device is left untouched.
            if (SyncStatus == SyncStatus.Syncing)
                SyncStatus = SyncStatus.NoDevice;
        }

        public bool IsCardMatch(string cardId)
        {
            // Plain string equality, so two null card ids also count as a match.
            return this.CardId == cardId;
        }

        public HostDeviceViewModel ToHostDevice(EquipmentAssignmentTeamViewModel model)
        {
            // Builds the device entry for the given team: RankedPlayerId becomes null when UserId
            // is zero or less, the group name is the team's name, and the entry is always
            // Individual with a clean player name.
            return new HostDeviceViewModel()
            {
                ZigbeeAddress = this.HostDeviceAddress,
                PlayerName = this.UserName,
                DeviceName = this.HostDeviceName,
                DeviceType = this.HostDeviceType,
                RankedPlayerId = this.UserId <= 0 ? default(int?) : this.UserId,
                Level = this.UserLevel,
                GroupName = model.Name,
                Type = ArmoryGroupType.Individual,
                PictureDateTime = this.PictureDateTime,
                SkillLevel = this.SkillLevel,
                DifficultyFlag = this.DifficultyFlag,
                IsPlayerNameDirty = false,
                DisableHandicap = this.DisabledHandicap,
                EnableSmgEasyReload = this.SmgEasyReloadEnabled,
                IsMember = this.IsMember
            };
        }

        private void ToggleHandicap()
        {
            // A second click while a request is pending is ignored.
            if (TogglingHandicap)
                return;

            TogglingHandicap = true;

            // The work item runs an async lambda, so it returns to the pool at the first await; it
            // asks the server for the opposite of the current state, flips DisabledHandicap only
            // on success, and then clears the busy flag either way.
            ThreadPool.QueueUserWorkItem(async o =>
            {
                var result = await WebApiService.ToggleHandicap(FacilitySessionReservationId, !DisabledHandicap);

                if (result)
                    DisabledHandicap = !DisabledHandicap;

                TogglingHandicap = false;
            });
        }

        private void ToggleSmgEasyReload()
        {
            // Same single-request guard as the handicap toggle, using its own flag so both
            // settings can be changed at once.
            if (TogglingSmgEasyReload)
                return;

            TogglingSmgEasyReload = true;

            ThreadPool.QueueUserWorkItem(async o =>
            {
                // Requests the opposite of the current value; a false result leaves
                // SmgEasyReloadEnabled unchanged.
                var result = await WebApiService.ToggleSmgEasyReload(FacilitySessionReservationId, !SmgEasyReloadEnabled);

                if (result)
                    SmgEasyReloadEnabled = !SmgEasyReloadEnabled;

                TogglingSmgEasyReload = false;
            });
        }

        public void SendActivePreloadInformation(bool sendBeep)
        {
            // Does nothing when no communicator is connected or the player has no device address.
            if (!_fentetroCommunicatorCollectionService.AnyConnectedDevices)
                return;

            if (this.HostDeviceAddress == null)
            {
                return;
            }

            // Preload goes out repeated with UserName and TeamColor only for supporting device
            // types, while the beep is sent once to any device type when requested.
            if (HostDeviceType.HasAttribute(typeof(PreloadInfoSupportAttribute)))
                new ServerPreloadInfo(this.HostDeviceAddress, this.UserName, this.TeamColor).SendRepeated();

            if (sendBeep)
            {
                new ServerBeep(this.HostDeviceAddress).Send();
            }
        }

        /// <summary>
        /// Explicit interface member that exposes the device type enum to ISessionReservation as
        /// its integer value.
        /// </summary>
        int ISessionReservation.HostDeviceType => (int)HostDeviceType;
    }
}
