/*
 * Runs a high-volume play page: a non-player team is started once for the whole page, and paid
 * players are synced onto equipment and grouped into virtual matches. The constructor takes both
 * teams from the selected mission, wraps the setup page's host devices as equipment and wires the
 * commands. Page load subscribes to hub messages, then starts the non-player team, the device
 * pinger and a 30-second reservation refresh. Each sync event from EquipmentSync moves an
 * equipment item between free and queued and pushes a status rate to its device on a pool thread.
 * Every status or reload job stores its context in a locked list, which a background thread prunes
 * and cancels.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Input;
using TalroDor.Common;
using TalroDor.Common.Enums;
using TalroDor.Common.EventArguments;
using TalroDor.Common.Helpers;
using TalroDor.Common.Interfaces;
using TalroDor.Common.Services;
using TalroDor.Data;
using TalroDor.Data.Services;
using TalroDor.Desktop.ViewModels.Helpers;
using TalroDor.Desktop.ViewModels.Shows;
using TalroDor.Mobile.Common.Extensions;
using TalroDor.Web.Data.Helpers;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Interfaces;
using PelbeNo.Common.Services;
using PelbeNo.Common.Utility;
using PelbeNo.IO.Ports.RFID;
using PelbeNo.IO.Ports.RFID.Enums;
using PelbeNo.IO.Ports.Zigbee;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using PelbeNo.IO.Ports.Zigbee.Hail.Messages;
using PelbeNo.Windows.Collections;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Enums;
using PelbeNo.Windows.Extensions;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
    using PelbeNo.IO.Ports.RFID.EventArguments;
    using PelbeNo.Windows.EventArguments;
    using PelbeNo.Windows.Utility;

    public class MatchHighVolumePageViewModel : IcePageViewModel<MatchHighVolumePageViewModel>
    {
        #region constants

        /// <summary>
        /// Status rate range in milliseconds (1000 to 3000) sent to a player's device once it is
        /// synced to a reservation; StopStatus sends 0 and 0 instead.
        /// </summary>
        public const short PlayerMinimumStatusRateMilliseconds = 1000;
        public const short PlayerMaximumStatusRateMilliseconds = 3000;

        #endregion

        #region fields

        private readonly IProcessService _processService;
        /// <summary>
        /// Taken as the first exit communicator at construction and only when one is connected, so
        /// it can stay null; InitializeExitRfidCommunicator then does nothing and no reader events
        /// are subscribed.
        /// </summary>
        private IRfidCommunicator _exitRfidCommunicator;
        private readonly IEventHub _eventHub;
        private readonly IShowEventService _showEventService;
        private readonly IArmoryService _armoryService;
        private readonly DevicePinger _devicePinger;
        private readonly System.Timers.Timer _refreshSessionTimer;
        /// <summary>
        /// Created in StartNonPlayerTeam during page load and used again by StopNonPlayerTeam from
        /// StopAll.
        /// </summary>
        private MatchStarterStopper _nonPlayerMatchStarter;
        private readonly Thread _contextCleanerThread;
        /// <summary>
        /// Contexts of every status-set and reload job this page starts. Pool threads add them
        /// through SaveContext and the cleaner thread removes them, so every access goes through
        /// _loaderContextsLock.
        /// </summary>
        private readonly object _loaderContextsLock = new object();
        private readonly List<HighVolumeMatchSetupPageViewModelContext> _loaderContexts = new List<HighVolumeMatchSetupPageViewModelContext>();

        #endregion

        #region Construction



        /// <summary>
        /// First throws unless the mission has a team of each display type used below. Order
        /// matters here: EquipmentSync is built only after Equipment exists, and Initalize runs
        /// last because it adds a match and loads sessions through the collections and commands set
        /// up above.
        /// </summary>
        public MatchHighVolumePageViewModel(MatchSetupViewModel matchSetupViewModel) : base("High Volume", IcePageType.HighVolume)
        {
            SetupPage = matchSetupViewModel;
            PlayerTeam = SetupPage.SelectedMission.Teams.First(t => t.DisplayType == GameModeTeamDisplayType.RedBlue);
            NonPlayerTeam = SetupPage.SelectedMission.Teams.First(t => t.DisplayType == GameModeTeamDisplayType.Green);
            // Used only to fetch the facility's armory devices for the pinger.
            FacilityId = Container.GetObject<ILicenseProvider>().GetCustomer().FacilityId;

            _eventHub = Container.GetObject<IEventHub>();
            _armoryService = Container.GetObject<IArmoryService>();

            // The pinger gets its device lists through callbacks, so each cycle sees the current
            // unsynced equipment and armory devices. It waits 2000 between cycles.
            _devicePinger = new DevicePinger(GetEquipmentToPing, GetArmoryDevices)
            {
                BetweenPingCyclesSleep = 2000
            };

            _processService = Container.GetObject<IProcessService>();

            // Fires on a timer thread every 30000 ms; RefreshSession's pending check drops a tick
            // that overlaps a refresh still running.
            _refreshSessionTimer = new System.Timers.Timer(30000);
            _refreshSessionTimer.Elapsed += (sender, args) => RefreshSession();

            if (RfidMonitor.Instance.AnyExitReadersConnected)
                _exitRfidCommunicator = RfidMonitor.Instance.GetExitRfidCommunicators().First();

            InitializeExitRfidCommunicator();

            RefreshSessionStatus = SettingStatus.Ready;
            Sessions = new ConcurrentObservableCollection<FacilitySessionViewModel>();
            Reservations = new ObservableCollection<HighVolumeReservationViewModel>();
            Matches = new ObservableCollection<MatchHighVolumeVirtualViewModel>();
            // Each equipment item wraps a clone of a setup host device rather than the device
            // itself.
            Equipment = new ObservableCollection<HighVolumeEquipmentViewModel>(SetupPage.TeamHostDevices.Select(t => new HighVolumeEquipmentViewModel(t.Clone(), true)).ToList());
            // Reservations are handed over as a lambda, so EquipmentSync reads the collection that
            // is current at the time, and PlayerEquipment supplies the player-team devices.
            EquipmentSync = new EquipmentSyncViewModel(() => Reservations, PlayerEquipment);
            EquipmentSync.SyncDataModified += EquipmentSyncOnSyncDataModified;

            StopCommand = new RelayCommand(p => StopAll());
            RefreshSessionCommand = new RelayCommand(p => RefreshSession());
            // Creating a match and toggling weapon check are only enabled while EquipmentSync
            // reports CcmConnected.
            CreateMatchCommand = new RelayCommand(p => CreateMatch(), p => EquipmentSync.CcmConnected);
            // The start and stop sync commands take the match row as their parameter; the two
            // can-execute checks make start and stop mutually exclusive for a match.
            StartPlayersSyncCommand = new RelayCommand(p => StartPlayersSync((MatchHighVolumeVirtualViewModel)p), p => CanStartPlayersSync((MatchHighVolumeVirtualViewModel)p));
            StopPlayersSyncCommand = new RelayCommand(p => StopPlayersSync((MatchHighVolumeVirtualViewModel)p), p => CanStopPlayersSync((MatchHighVolumeVirtualViewModel)p));
            DeleteMatchCommand = new RelayCommand<MatchHighVolumeVirtualViewModel>(DeleteMatch, CanDeleteMatch);
            WeaponCheckToggleCommand = new RelayCommand(p => WeaponCheckToggle(), p => EquipmentSync.CcmConnected);
            // A clear from the UI always passes stopStatus true, so the device's status rate also
            // drops to zero when a reservation is found.
            ClearReservationSyncCommand = new RelayCommand(p => ClearReservationSync((MatchHostDeviceViewModel)p, true));
            SelectSessionCommand = new RelayCommand(p => OnSessionSelect((FacilitySessionViewModel)p));
            CreateSessionsInBarracksCommand = new RelayCommand(CreateSessionInBarracks);

            // Initalize sets SessionDate, whose setter loads that day's sessions.
            Initalize();

            // Marked as a background thread so it does not keep the process alive. It is only
            // started in PageLoaded.
            _contextCleanerThread = new Thread(ContextCleanerThread) {IsBackground = true};
        }

        #endregion

        #region public properties

        public bool IsComplete
        {
            get => GetValue<bool>(c => c.IsComplete);
            set => SetValue(c => c.IsComplete, value);
        }
        public MatchSetupViewModel SetupPage
        {
            get => GetValue<MatchSetupViewModel>(c => c.SetupPage);
            set => SetValue(c => c.SetupPage, value);
        }
        public ObservableCollection<HighVolumeEquipmentViewModel> Equipment
        {
            get => GetValue<ObservableCollection<HighVolumeEquipmentViewModel>>(c => c.Equipment);
            set => SetValue(c => c.Equipment, value);
        }
        public ObservableCollection<HighVolumeEquipmentViewModel> Players
        {
            get => GetValue<ObservableCollection<HighVolumeEquipmentViewModel>>(c => c.Players);
            set => SetValue(c => c.Players, value);
        }
        public ConcurrentObservableCollection<FacilitySessionViewModel> Sessions
        {
            get => GetValue<ConcurrentObservableCollection<FacilitySessionViewModel>>(c => c.Sessions);
            set => SetValue(c => c.Sessions, value);
        }
        public FacilitySessionViewModel SelectedSession
        {
            get => GetValue<FacilitySessionViewModel>(c => c.SelectedSession);
            // A null value is ignored, so a made selection is never cleared. Every non-null
            // assignment triggers RefreshSession, even when the same session is chosen again.
            set
            {
                if (value == null)
                    return;

                SetValue(c => c.SelectedSession, value);
                RefreshSession();
            }
        }
        public RelayCommand RefreshSessionCommand
        {
            get => GetValue<RelayCommand>(c => c.RefreshSessionCommand);
            set => SetValue(c => c.RefreshSessionCommand, value);
        }
        public SettingStatus RefreshSessionStatus
        {
            get => GetValue<SettingStatus>(c => c.RefreshSessionStatus);
            // RefreshSessionPending is passed along because it is derived from this status.
            set => SetValue(c => c.RefreshSessionStatus, value, c => c.RefreshSessionPending);
        }
        /// <summary>
        /// True while a refresh is in flight; RefreshSession uses it to drop overlapping refreshes.
        /// </summary>
        public bool RefreshSessionPending => RefreshSessionStatus == SettingStatus.Pending;
        public ObservableCollection<HighVolumeReservationViewModel> Reservations
        {
            get => GetValue<ObservableCollection<HighVolumeReservationViewModel>>(c => c.Reservations);
            set => SetValue(c => c.Reservations, value);
        }
        public RelayCommand CreateMatchCommand
        {
            get => GetValue<RelayCommand>(c => c.CreateMatchCommand);
            set => SetValue(c => c.CreateMatchCommand, value);
        }
        public ObservableCollection<MatchHighVolumeVirtualViewModel> Matches
        {
            get => GetValue<ObservableCollection<MatchHighVolumeVirtualViewModel>>(c => c.Matches);
            set => SetValue(c => c.Matches, value);
        }
        public EquipmentSyncViewModel EquipmentSync
        {
            get => GetValue<EquipmentSyncViewModel>(c => c.EquipmentSync);
            set => SetValue(c => c.EquipmentSync, value);
        }
        public RelayCommand StartPlayersSyncCommand
        {
            get => GetValue<RelayCommand>(c => c.StartPlayersSyncCommand);
            set => SetValue(c => c.StartPlayersSyncCommand, value);
        }
        public RelayCommand StopPlayersSyncCommand
        {
            get => GetValue<RelayCommand>(c => c.StopPlayersSyncCommand);
            set => SetValue(c => c.StopPlayersSyncCommand, value);
        }

        public ICommand DeleteMatchCommand
        {
            get => GetValue<ICommand>(c => c.DeleteMatchCommand);
            set => SetValue(c => c.DeleteMatchCommand, value);
        }
        public ICommand StopCommand
        {
            get => GetValue<ICommand>(c => c.StopCommand);
            protected set => SetValue(c => c.StopCommand, value);
        }

        public ICommand SelectSessionCommand
        {
            get => GetValue<ICommand>(c => c.SelectSessionCommand);
            set => SetValue(c => c.SelectSessionCommand, value);
        }

        public MatchHighVolumeVirtualViewModel CurrentSyncingMatch
        {
            get => GetValue<MatchHighVolumeVirtualViewModel>(c => c.CurrentSyncingMatch);
            set => SetValue(c => c.CurrentSyncingMatch, value);
        }
        public bool WeaponCheckOn
        {
            get => GetValue<bool>(c => c.WeaponCheckOn);
            set => SetValue(c => c.WeaponCheckOn, value);
        }
        public ICommand WeaponCheckToggleCommand
        {
            get => GetValue<ICommand>(c => c.WeaponCheckToggleCommand);
            set => SetValue(c => c.WeaponCheckToggleCommand, value);
        }
        public ICommand ClearReservationSyncCommand
        {
            get => GetValue<ICommand>(c => c.ClearReservationSyncCommand);
            set => SetValue(c => c.ClearReservationSyncCommand, value);
        }
        public ICommand CreateSessionsInBarracksCommand
        {
            get => GetValue<ICommand>(c => c.CreateSessionsInBarracksCommand); 
            set => SetValue(c => c.CreateSessionsInBarracksCommand, value);
        }
        public GameModeTeamViewModel NonPlayerTeam
        {
            get => GetValue<GameModeTeamViewModel>(c => c.NonPlayerTeam);
            set => SetValue(c => c.NonPlayerTeam, value);
        }
        public GameModeTeamViewModel PlayerTeam
        {
            get => GetValue<GameModeTeamViewModel>(c => c.PlayerTeam);
            set => SetValue(c => c.PlayerTeam, value);
        }
        public short SessionId
        {
            get => GetValue<short>(c => c.SessionId);
            set => SetValue(c => c.SessionId, value);
        }
        public bool ExitRfidConnected
        {
            get => GetValue<bool>(c => c.ExitRfidConnected); 
            set => SetValue(c => c.ExitRfidConnected, value);
        }

        public bool IsSessionPopupOpen
        {
            get => GetValue<bool>(c => c.IsSessionPopupOpen);
            set => SetValue(c => c.IsSessionPopupOpen, value);
        }

        public bool LoadingSessions
        {
            get => GetValue<bool>(c => c.LoadingSessions);
            set => SetValue(c => c.LoadingSessions, value);
        }

        public DateTime SessionDate
        {
            get => GetValue<DateTime>(c => c.SessionDate);
            // Every assignment reloads the sessions. When LoadSessions replaces a MinValue date it
            // re-enters here, but that inner call returns at once because LoadingSessions is
            // already true.
            set
            {
                SetValue(c => c.SessionDate, value);
                LoadSessions();
            }
        }

        /// <summary>
        /// Gives EquipmentSync the equipment whose Zigbee address matches a standard or special
        /// player role of the player team, each wrapped as a reservation device. The work is
        /// synchronous and only wrapped in a completed task, and the query runs when the result is
        /// enumerated.
        /// </summary>
        public Task<IEnumerable<ReservationDeviceViewModel>> PlayerEquipment()
        {
            return Task.FromResult(Equipment
                .Where(x => PlayerTeam.AllHostDevicesFromStandardOrSpecialPlayerRoles.Any(p => p.ZigbeeAddress == x.ZigbeeAddress))
                .Select(x => new ReservationDeviceViewModel(x, false))
            );
        }

        #endregion

        #region overrides

        private Guid FacilityId { get; }

        /// <summary>
        /// Hub subscriptions, host-device loading and a first refresh run on the calling thread.
        /// The non-player start then runs on a pool thread before the pinger and the refresh timer,
        /// so timed work begins only after the non-player team is started.
        /// </summary>
        public override void PageLoaded()
        {
            base.PageLoaded();

            SetEventHubSubscriptions(true);

            EquipmentSync.LoadHostDevices();
            RefreshSession();

            _contextCleanerThread.Start();

            ThreadPool.QueueUserWorkItem(s =>
            {
                StartNonPlayerTeam();

                _devicePinger.Start();
                _refreshSessionTimer.Start();
            });
        }

        /// <summary>
        /// Only the pinger and the timer are stopped here. The cleaner thread ends on its own: once
        /// IsPageLoaded is false, its next pass cancels every remaining context and the loop exits.
        /// The non-player team is stopped only by StopAll.
        /// </summary>
        public override void PageUnloaded()
        {
            base.PageUnloaded();

            SetEventHubSubscriptions(false);

            _devicePinger.Stop();
            _refreshSessionTimer.Stop();
        }

        #endregion

        #region methods

        /// <summary>
        /// Device-reset and sync-request messages both go to OnClientDeviceReset, so either one
        /// reloads the device. The flag adds or removes both subscriptions together.
        /// </summary>
        private void SetEventHubSubscriptions(bool subsribe)
        {
            _eventHub.ChangeSubscription<ClientDeviceReset>(OnClientDeviceReset, subsribe);
            _eventHub.ChangeSubscription<ClientSyncRequest>(OnClientDeviceReset, subsribe);
        }

        /// <summary>
        /// The page opens with one match ready, today's sessions loading and the session popup open
        /// so a session is picked first.
        /// </summary>
        private void Initalize()
        {
            CreateMatch();
            SessionDate = DateTime.Today;
            IsSessionPopupOpen = true;

            _showEventService?.OnMatchStart();
        }

        /// <summary>
        /// New matches go to the top of the list.
        /// </summary>
        private void CreateMatch()
        {
            Matches.Insert(0, new MatchHighVolumeVirtualViewModel(SetupPage, this));
        }

        private static bool CanStartPlayersSync(MatchHighVolumeVirtualViewModel match)
        {
            return match != null && !match.IsSyncingPlayers && !match.IsLiveMatch;
        }

        /// <summary>
        /// Only one match syncs at a time. Any match that is already syncing is stopped first,
        /// which also stops EquipmentSync, and then syncing restarts for this match. The session id
        /// and time are stamped on the match only when a session is selected.
        /// </summary>
        private void StartPlayersSync(MatchHighVolumeVirtualViewModel match)
        {
            foreach (var x in Matches.Where(m => m.IsSyncingPlayers))
            {
                StopPlayersSync(x);
            }

            EquipmentSync.StartSyncing();
            match.IsSyncingPlayers = true;

            if (SelectedSession != null)
            {
                match.FacilitySessionId = SelectedSession.FacilitySessionId;
                match.FacilitySessionDateTime = SelectedSession.DateTimeUtc;
            }

            CurrentSyncingMatch = match;
        }

        private bool CanStopPlayersSync(MatchHighVolumeVirtualViewModel match)
        {
            return match != null && match.IsSyncingPlayers;
        }

        /// <summary>
        /// Clearing CurrentSyncingMatch makes EquipmentSyncOnSyncDataModified ignore later sync
        /// events until another match starts syncing.
        /// </summary>
        private void StopPlayersSync(MatchHighVolumeVirtualViewModel match)
        {
            EquipmentSync.StopSyncing();
            match.IsSyncingPlayers = false;
            CurrentSyncingMatch = null;
        }

        private bool CanDeleteMatch(MatchHighVolumeVirtualViewModel match)
        {
            return match != null && !match.IsLiveMatch;
        }

        /// <summary>
        /// Frees the equipment of every player device in the match. A saved match removes the
        /// player's reservation entirely. An unsaved match only clears the reservation's sync and
        /// stops the status rate unless the match is Running. For example, an unsaved running match
        /// keeps its devices' status rates.
        /// </summary>
        public void DeleteMatch(MatchHighVolumeVirtualViewModel match)
        {
            foreach (var x in match.PlayersTeam.TeamHostDevices)
            {
                ClearArmoryDeviceSync(x.ZigbeeAddress);

                if (match.IsSaved)
                    RemoveReservation(x);
                else
                    ClearReservationSync(x, match.State != MatchPlayState.Running);
            }

            Matches.RemoveOnUi(match);
        }

        /// <summary>
        /// Devices without a ranked player id have no reservation and are skipped. The lookup and
        /// the removal run through UiThread.Invoke because Reservations is bound to the UI.
        /// </summary>
        private void RemoveReservation(MatchHostDeviceViewModel hostDeviceViewModel)
        {
            if (hostDeviceViewModel == null || !hostDeviceViewModel.RankedPlayerId.HasValue)
                return;

            UiThread.Invoke(() =>
            {
                var reservation = Reservations.FirstOrDefault(x => x.UserId == hostDeviceViewModel.RankedPlayerId);

                if (reservation != null)
                {
                    Reservations.RemoveOnUi(reservation);
                }
            });
        }

        /// <summary>
        /// The reservation is matched by ranked player id; its sync is cleared and, when asked, the
        /// status stopped, but only if a reservation is found. The equipment with the same Zigbee
        /// address is reset to unsynced and not-in-game in either case.
        /// </summary>
        public void ClearReservationSync(MatchHostDeviceViewModel hostDeviceViewModel, bool stopStatus)
        {
            if (hostDeviceViewModel == null || !hostDeviceViewModel.RankedPlayerId.HasValue)
                return;

            var reservation = Reservations.FirstOrDefault(x => x.UserId == hostDeviceViewModel.RankedPlayerId);

            if (reservation != null)
            {
                reservation.ClearSync();
                if (stopStatus) StopStatus((ILoadableDevice)hostDeviceViewModel);
            }

            var equipment = Equipment.FirstOrDefault(x => x.HostDevice.ZigbeeAddress == hostDeviceViewModel.ZigbeeAddress);
            ResetEquipment(equipment);
        }
        /// <summary>
        /// Does nothing without a session or while a refresh is pending; the status flag serializes
        /// the timer, the command and session selection. The web call runs on a pool thread, and a
        /// null answer goes back to Ready and keeps the current reservations.
        /// </summary>
        private void RefreshSession()
        {
            if (SelectedSession == null || RefreshSessionPending)
                return;

            RefreshSessionStatus = SettingStatus.Pending;

            ThreadPool.QueueUserWorkItem(async o =>
            {
                try
                {
                    var sessionDetailsTransportModel = await WebApiService.GetFacilitySessionDetails(SelectedSession.FacilitySessionId, SelectedSession.DateTimeUtc, SessionMode.HighVolume);

                    if (sessionDetailsTransportModel == null)
                    {
                        RefreshSessionStatus = SettingStatus.Ready;
                        return;
                    }

                    var oldReservations = Reservations.ToList();

                    // Keeps only reservations that are paid and have not played, oldest first,
                    // each bound to the manual-sync command.
                    var reservationsToAdd = sessionDetailsTransportModel.Reservations
                        .Where(x => x.OrderStatus.IsPaid() && !x.HasPlayed).OrderBy(x => x.ReservedOnDateTime)
                        .Select(x => new HighVolumeReservationViewModel(x, EquipmentSync.StartManualSyncForDeviceCommand))
                        .ToList();

                    // Rebuilding the reservations would drop their device sync, so each new
                    // reservation copies the sync of the old one with the same reservation id.
                    // Reservations that are new get null.
                    reservationsToAdd.ForEach(r => r.CopyDeviceSync(oldReservations.FirstOrDefault(or => or.FacilitySessionReservationId == r.FacilitySessionReservationId)));

                    // The reservation being synced is found again by user name. If the player is
                    // gone, syncing stops. Otherwise EquipmentSync is pointed at the new object so
                    // syncing continues on the list that is shown.
                    var syncingReservation = EquipmentSync.SyncingReservation;

                    if (syncingReservation != null)
                    {
                        var newSyncingReservation = reservationsToAdd.FirstOrDefault(x => x.UserName == syncingReservation.UserName);

                        if (newSyncingReservation == null)
                            EquipmentSync.StopSyncing();
                        else
                            EquipmentSync.SyncingReservation = newSyncingReservation;
                    }

                    // The list swap and the command re-check run on the UI thread. Ready is set
                    // only after the swap, so no new refresh starts in the middle of it.
                    UiThread.Invoke(() =>
                    {
                        Reservations.ClearAndAddRange(reservationsToAdd);
                        RelayCommand.FireCanExecuteChanged();

                        RefreshSessionStatus = SettingStatus.Ready;
                    });
                }
                catch (Exception)
                {
                    RefreshSessionStatus = SettingStatus.Error;
                }
            });
        }

        private void OnSessionSelect(FacilitySessionViewModel session)
        {
            SelectedSession = session;
            IsSessionPopupOpen = false;
        }

        /// <summary>
        /// Equipment already synced to a player is left out of pinging.
        /// </summary>
        private IEnumerable<IPingableDevice> GetEquipmentToPing()
        {
            return Equipment.Where(x => !x.SyncedToPlayer);
        }

        private IEnumerable<IArmoryDevice> GetArmoryDevices()
        {
            return _armoryService.GetArmoryDevices(FacilityId);
        }

        /// <summary>
        /// The non-player team and every match are stopped on a pool thread, while the setup page
        /// flags, its stop command and the close navigation run on the calling thread. The page can
        /// therefore close before the devices finish stopping.
        /// </summary>
        private void StopAll()
        {
            _showEventService?.OnMatchStop();

            ThreadPool.QueueUserWorkItem(s =>
            {
                StopNonPlayerTeam();
                foreach (var x in Matches)
                {
                    x.Stop();
                }
            });

            IsComplete = true;
            SetupPage.IsMatchActive = false;
            SetupPage.IsMatchLoaded = false;

            SetupPage.StopMatchCommand.Execute(null);

            EventHub.Publish(new PageNavigationEventArgs(this, IcePageType.MatchSetup, PageNavigationFunction.Close));
        }

        /// <summary>
        /// Starts the non-player team under its own starter with the page's SessionId and
        /// SetStatusRateAfterStart turned off. Each of its host devices, and any equipment at the
        /// same address, is then marked Ready.
        /// </summary>
        private void StartNonPlayerTeam()
        {
            _nonPlayerMatchStarter = new MatchStarterStopper(NonPlayerTeam.AllHostDevicesFromStandardOrSpecialPlayerRoles, SessionId, MatchStartMode.HighVolumeNonPlayer)
            {
                SetStatusRateAfterStart = false
            };

            _nonPlayerMatchStarter.StartMatch();

            foreach (var host in NonPlayerTeam.AllHostDevicesFromStandardOrSpecialPlayerRoles)
            {
                host.DeviceConnectionStatus = DeviceConnectionStatus.Ready;

                var equipment = Equipment.FirstOrDefault(x => x.ZigbeeAddress == host.ZigbeeAddress);

                if (equipment != null)
                    equipment.DeviceConnectionStatus = DeviceConnectionStatus.Ready;
            }
        }

        private void StopNonPlayerTeam()
        {
            _nonPlayerMatchStarter.StopMatch(false);
        }

        /// <summary>
        /// Runs on a pool thread. It records whether the reader is connected and subscribes to tag
        /// reads and state changes, then opens the port if it is disconnected or starts listening
        /// if it is connected. A later connection raises ConnectionStateChanged, and that handler
        /// starts listening.
        /// </summary>
        private void InitializeExitRfidCommunicator()
        {
            if (_exitRfidCommunicator == null)
                return;

            ThreadPool.QueueUserWorkItem(p =>
            {
                ExitRfidConnected = _exitRfidCommunicator.ConnectionState == RfidConnectionState.Connected;
                _exitRfidCommunicator.TagRead += ExitRfidCommunicatorOnTagRead;
                _exitRfidCommunicator.ConnectionStateChanged += ExitRfidCommunicatorOnConnectionStateChanged;

                if (!ExitRfidConnected)
                {
                    SystemInformation info = Container.GetObject<ISystemInformationService>().GetSystemInformation();
                    _exitRfidCommunicator.OpenPort();
                }
                else
                {
                    _exitRfidCommunicator.StartListening();
                }
            });
        }

        /// <summary>
        /// Offers the tag to every live match, taking a snapshot first so a change to Matches does
        /// not disturb the loop; matches that are not live are not touched.
        /// </summary>
        private void ExitRfidCommunicatorOnTagRead(object sender, TagReadEventArgs args)
        {
            var matches = Matches.Where(x => x.IsLiveMatch).ToList();
            matches.ForEach(x => x.StopDevice(args.Tag));
        }

        /// <summary>
        /// After a connection it waits 2000 ms on a pool thread before listening, which keeps the
        /// event's thread free.
        /// </summary>
        private void ExitRfidCommunicatorOnConnectionStateChanged(object sender, RfidConnectionStateChangedEventArgs args)
        {
            ExitRfidConnected = args.ConnectionState == RfidConnectionState.Connected;

            if (ExitRfidConnected)
            {
                ThreadPool.QueueUserWorkItem(s =>
                {
                    Thread.Sleep(2000);
                    _exitRfidCommunicator.StartListening();
                });
            }
        }

        #endregion

        #region status

        /// <summary>
        /// Ignored unless a match is syncing. The equipment previously tied to the reservation is
        /// freed first. With no reservation the event is an unsync, and the freed device's status
        /// drops to zero. Otherwise the equipment at the reservation's host address is queued,
        /// added to the syncing match's player team and given the player status rate.
        /// </summary>
        private void EquipmentSyncOnSyncDataModified(object sender, SyncDataModifiedEventArgs args)
        {
            if (CurrentSyncingMatch == null)
                return;

            var stopDevice = ClearArmoryDeviceSync(args.PreviousHostAddress);

            if (args.Reservation == null)
            {
                StopStatus(stopDevice);
            }
            else
            {
                var equipment = Equipment.FirstOrDefault(x => x.ZigbeeAddress == args.Reservation.HostDeviceAddress);

                if (equipment == null || CurrentSyncingMatch == null)
                    return;

                MarkEquipmentInQueue(equipment);

                // AddToTeam returns the host device now in the match, and that device receives the
                // status.
                var newHost = ((HighVolumeReservationViewModel) args.Reservation).AddToTeam(CurrentSyncingMatch.PlayersTeam, equipment);

                StartStatus(newHost);
            }
        }

        /// <summary>
        /// Returns the freed equipment so the caller can stop its status. A null, empty or unknown
        /// address gives null and changes nothing.
        /// </summary>
        private HighVolumeEquipmentViewModel ClearArmoryDeviceSync(string zigbeeAddress)
        {
            if (string.IsNullOrEmpty(zigbeeAddress))
                return null;

            var stopDevice = Equipment.FirstOrDefault(x => x.ZigbeeAddress == zigbeeAddress);

            if (stopDevice == null)
                return null;

            ResetEquipment(stopDevice);

            return stopDevice;
        }

        /// <summary>
        /// A rate of 0 to 0 is what stopping a device's status sends.
        /// </summary>
        private void StopStatus(ILoadableDevice hostDevice)
        {
            ChangeStatus(hostDevice, 0, 0);
        }

        private void StopStatus(HighVolumeEquipmentViewModel equipment)
        {
            StopStatus((ILoadableDevice)equipment.HostDevice);
        }

        private void StartStatus(ILoadableDevice hostDevice)
        {
            ChangeStatus(hostDevice, PlayerMinimumStatusRateMilliseconds, PlayerMaximumStatusRateMilliseconds);
        }

        /// <summary>
        /// Runs on a pool thread. The context is saved before the loader runs so the cleaner can
        /// cancel a job that hangs. A MatchHostDeviceViewModel whose status is still Unknown gets
        /// OK or Error from the loader result; a status that is already known is left alone.
        /// </summary>
        private void ChangeStatus(ILoadableDevice hostDevice, short minimumStatusRateMilliseconds, short maximumStatusRateMilliseconds)
        {
            if (hostDevice == null)
                return;

            ThreadPool.QueueUserWorkItem(w =>
            {
                (hostDevice as MatchHostDeviceViewModel)?.UpdateReloadShotsFiredBefore();

                var context = new HighVolumeMatchSetupPageViewModelContext(SetupPage, hostDevice, minimumStatusRateMilliseconds, maximumStatusRateMilliseconds);
                SaveContext(context);

                bool successful;

                using(var gameLoader = StrategyFactory.BuildForHighVolumePlayerStatusSet(context))
                {
                    successful = gameLoader.Execute();
                }

                var host = hostDevice as MatchHostDeviceViewModel;

                if (host?.MatchDeviceStatus == MatchDeviceStatus.Unknown)
                {
                    host.MatchDeviceStatus = successful ? MatchDeviceStatus.OK : MatchDeviceStatus.Error;
                }
            });
        }

        /// <summary>
        /// Returns equipment to unsynced and not-in-game, which makes it pingable again.
        /// </summary>
        private void ResetEquipment(HighVolumeEquipmentViewModel equipment)
        {
            if (equipment == null)
                return;

            equipment.SyncedToPlayer = false;
            equipment.DeviceConnectionStatus = DeviceConnectionStatus.NotInGame;
        }

        /// <summary>
        /// Marks the equipment synced, which drops it from pinging, and shows it as in queue.
        /// </summary>
        private void MarkEquipmentInQueue(HighVolumeEquipmentViewModel equipment)
        {
            if (equipment == null)
                return;

            equipment.SyncedToPlayer = true;
            equipment.DeviceConnectionStatus = DeviceConnectionStatus.InQueue;
        }

        #endregion

        #region lobby usage

        private void SaveContext(HighVolumeMatchSetupPageViewModelContext context)
        {
            lock (_loaderContextsLock)
            {
                _loaderContexts.Add(context);
            }
        }

        /// <summary>
        /// Flips the flag and copies it to every match. It then sends the lobby-usage command to
        /// every equipment item on a pool thread, using SendRepeated with 10 and 5.
        /// </summary>
        private void WeaponCheckToggle()
        {
            WeaponCheckOn = !WeaponCheckOn;

            Matches.ForEach(x => x.WeaponCheckOn = WeaponCheckOn);

            ThreadPool.QueueUserWorkItem(s =>
                Equipment.ForEach(x => { new ServerSetLobbyUsage(x.ZigbeeAddress, WeaponCheckOn).SendRepeated(10, 5); })
            );
        }

        #endregion

        #region Sessions

        /// <summary>
        /// LoadingSessions drops a reload while one is in flight. The range starts at local
        /// midnight of SessionDate in UTC and runs 27 hours. For example, at a fixed UTC+2 offset a
        /// date gives 22:00 UTC the day before until 01:00 UTC the day after, which is 03:00 local
        /// time the next day.
        /// </summary>
        private async void LoadSessions()
        {
            if (LoadingSessions)
                return;

            LoadingSessions = true;

            if (SessionDate == DateTime.MinValue)
                SessionDate = DateTime.Now.Date;

            var startDateTime = SessionDate.AddHours(0).ConvertTimeToUtcIgnoreDst(TimeZoneInfo.Local);

            var endDateTime = startDateTime.AddHours(27);

            var sessions = (await WebApiService.GetFacilitySessions(SessionMode.HighVolume, startDateTime, endDateTime)).OrderBy(s => s.SessionDateTime).Select(s => new FacilitySessionViewModel(s));

            await Sessions.ClearAndAddRangeOnUi(sessions);

            LoadingSessions = false;
        }

        /// <summary>
        /// Opens the management calendar page through the process service; the command parameter is
        /// not used.
        /// </summary>
        private void CreateSessionInBarracks(object obj)
        {
            var psi = new ProcessStartInfo("http://management.example/Management/Management/Calendar");
            _processService.StartProcess(psi);
        }

        #endregion

        #region Thread cleaner

        /// <summary>
        /// Every 15 seconds, under the lock, cancels and removes contexts older than 60 seconds, or
        /// all of them once the page is unloaded. The ToList snapshot allows removal while
        /// iterating. A context created just after a pass at 0 s is still 59 s old at the pass at
        /// 60 s and is removed at 75 s, so contexts live 60 to 75 seconds.
        /// </summary>
        private void ContextCleanerThread(object state)
        {
            while (!Disposed && IsPageLoaded)
            {
                Thread.Sleep(15000);

                lock (_loaderContextsLock)
                {
                    foreach (var context in _loaderContexts.Where(x => !IsPageLoaded || (DateTime.Now - x.CreatedOn).TotalSeconds > 60).ToList())
                    {
                        context.Cancel();
                        _loaderContexts.Remove(context);
                    }
                }
            }
        }

        #endregion

        #region Client Device Reset Handling

        /// <summary>
        /// Equipment is found by the message's source address; an unknown device gives null, and
        /// ReloadDeviceIntoHighVolume ignores it.
        /// </summary>
        private void OnClientDeviceReset(BaseDeviceZigbeeHailMessage baseDeviceZigbeeHailMessage)
        {
            HighVolumeEquipmentViewModel highVolumeEquipmentViewModel = GetHighVolumeEquipmentViewModelByZigbeeAddress(baseDeviceZigbeeHailMessage.SourceAddress);
            ReloadDeviceIntoHighVolume(highVolumeEquipmentViewModel);
        }

        private HighVolumeEquipmentViewModel GetHighVolumeEquipmentViewModelByZigbeeAddress(string zigbeeAddress)
        {
            return Equipment.FirstOrDefault(x => zigbeeAddress == x.ZigbeeAddress);
        }

        /// <summary>
        /// Before going to the pool thread, it works out whether the device is in game and whether
        /// it belongs to the player team. The job then marks the device reloading and runs the
        /// reload loader with a saved context that the cleaner can cancel.
        /// </summary>
        private void ReloadDeviceIntoHighVolume(HighVolumeEquipmentViewModel highVolumeEquipmentViewModel)
        {
            if (highVolumeEquipmentViewModel == null)
                return;

            bool isDeviceInGame = IsDeviceInGame(highVolumeEquipmentViewModel);
            var loadableDevice = highVolumeEquipmentViewModel.HostDevice;

            if (loadableDevice == null)
                return;

            bool isPlayer = PlayerTeam.AllHostDevicesFromStandardOrSpecialPlayerRoles.Contains(loadableDevice);

            ThreadPool.QueueUserWorkItem(w =>
            {
                loadableDevice.IsReloadingMission = true;

                var context = new HighVolumeMatchSetupPageViewModelContext(SetupPage, loadableDevice, PlayerMinimumStatusRateMilliseconds, PlayerMaximumStatusRateMilliseconds);
                SaveContext(context);

                using (GameLoader gameLoader = StrategyFactory.BuildForHighVolumeReload(context, loadableDevice, isDeviceInGame, isPlayer))
                {
                    gameLoader.Execute();
                }
            });
        }

        /// <summary>
        /// A device counts as in game when a live match contains it or when it belongs to the
        /// non-player team, which runs for the whole page.
        /// </summary>
        private bool IsDeviceInGame(HighVolumeEquipmentViewModel highVolumeEquipmentViewModel)
        {
            return Matches.Any(x => x.IsLiveMatch && x.Contains(highVolumeEquipmentViewModel)) || 
                   NonPlayerTeam.AllHostDevicesFromStandardOrSpecialPlayerRoles.Contains(highVolumeEquipmentViewModel.HostDevice);
        }

        #endregion
    }
}
