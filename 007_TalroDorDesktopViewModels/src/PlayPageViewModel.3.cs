/*
 * Backs the play page's queued-mission workflow: choosing a game-play item, wiring the page's
 * relay commands, live-loading and gear-swap workers, video playback toggling, and building and
 * reloading queued missions from the match service. SetupCollections creates the bound collections
 * and subscribes to EventHub events; it passes SelectGamePlayCommand into the game-play items as
 * it stands at that moment, so SetupCommands needs to have run first for the items to get a
 * command. LoadQueuedMissions clears the queue, rebuilds MatchSetupViewModels from stored match
 * history and selects the first one, while LoadDefaultMission creates and persists a new default
 * match. Live loading starts _liveLoadWorker from AssignLivePlayer and stops it through
 * StopLiveLoad, sharing SelectedMatchSetupViewModel.CancelLiveLoad as a cancel flag. On unload the
 * page saves the last category and setup mode, saves any dirty mission and stops a playing video.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using TalroDor.Common.Enums;
using TalroDor.Common.EventArguments;
using TalroDor.Common.Extensions;
using TalroDor.Common.Interfaces;
using TalroDor.Data;
using TalroDor.Data.SQL.EventArguments;
using TalroDor.Desktop.ViewModels.EventArguments;
using TalroDor.Desktop.ViewModels.Helpers;
using TalroDor.Web.Data;
using TalroDor.Web.Data.Client;
using NAudio.Wave;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.UsbDevice.Utility;
using PelbeNo.Windows.Collections;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Extensions;
using PelbeNo.Windows.Services;
using PelbeNo.Windows.Utility;

namespace TalroDor.Desktop.ViewModels
{
    public partial class PlayPageViewModel : IcePageViewModel<PlayPageViewModel>, IPlayPage
    {
        #region Properties

        /// <summary>
        /// Gets or sets the selected game play item index.
        /// </summary>
        public int SelectedGamePlayItemIndex
        {
            get => GetValue(c => c.SelectedGamePlayItemIndex);
            // The index wraps around both ends: with 4 items, setting 4 stores 0 and setting -1
            // stores 3, so next/previous navigation cycles through the list.
            set
            {
                if (value >= AvailableGamePlayItemViewModels.Count)
                {
                    value = 0;
                }

                if (value < 0)
                {
                    value = AvailableGamePlayItemViewModels.Count - 1;
                }

                SetValue(c => c.SelectedGamePlayItemIndex, value);

                // Every item is cleared before the chosen one is marked, so exactly one item
                // carries IsSelected after each set.
                AvailableGamePlayItemViewModels.ForEach(x => x.IsSelected = false);

                AvailableGamePlayItemViewModels[value].IsSelected = true;
            }
        }

        /// <summary>
        /// True only for the Scenarios, MeShoot, Arcade and Attack categories; false when no
        /// category is selected.
        /// </summary>
        private bool HasRules => SelectedGameModeCategory.HasValue
                                && (SelectedGameModeCategory.Value == GameModeCategory.Scenarios
                                    || SelectedGameModeCategory.Value == GameModeCategory.MeShoot
                                    || SelectedGameModeCategory.Value == GameModeCategory.Arcade
                                    || SelectedGameModeCategory.Value == GameModeCategory.Attack);

        /// <summary>
        /// Hidden when no category is selected as well as for Firefight.
        /// </summary>
        public bool ShowMissionHistory => SelectedGameModeCategory.HasValue && SelectedGameModeCategory.Value != GameModeCategory.Firefight;

        public ICommand UnSelectAllSelectedHostDevicesCommand
        {
            get => GetValue(c => c.UnSelectAllSelectedHostDevicesCommand);
            set => SetValue(c => c.UnSelectAllSelectedHostDevicesCommand, value);
        }

        public ICommand FindDevicesCommand
        {
            get => GetValue(c => c.FindDevicesCommand);
            set => SetValue(c => c.FindDevicesCommand, value);
        }

        public ICommand HostDeviceSelectedCommand
        {
            get { return GetValue(c => c.HostDeviceSelectedCommand); }
            set { SetValue(c => c.HostDeviceSelectedCommand, value); }
        }

        public ICommand StopLiveLoadCommand
        {
            get => GetValue(c => c.StopLiveLoadCommand);
            set => SetValue(c => c.StopLiveLoadCommand, value);
        }

        public ICommand SwapEquipmentCommand
        {
            get => GetValue(c => c.SwapEquipmentCommand);
            set => SetValue(c => c.SwapEquipmentCommand, value);
        }

        public ICommand StopSwapPlayerLoadCommand
        {
            get => GetValue(c => c.StopSwapPlayerLoadCommand);
            set => SetValue(c => c.StopSwapPlayerLoadCommand, value);
        }

        public GameModeConfiguration GameModeConfiguration { get; set; }

        public bool IsLiveLoading
        {
            get => GetValue(c => c.IsLiveLoading);
            set => SetValue(c => c.IsLiveLoading, value);
        }

        #endregion

        /// <summary>
        /// The first queued mission that is loaded or active, or null when there is none or
        /// QueuedMissions is not yet created; LoadQueuedMissions hands it to each rebuilt setup
        /// through WithActiveMatch.
        /// </summary>
        private MatchSetupViewModel ActiveLoadedMission => QueuedMissions?.FirstOrDefault(x => x.IsMatchLoaded || x.IsMatchActive);

        #region Methods

        public override void PageLoaded()
        {
            base.PageLoaded();

            SelectedMatchSetupViewModel?.PageLoaded();
            AssignSystemInformation();

            BenchmarkUtility.SubScribeToMatchEvent();
        }

        public override void PageUnloaded()
        {
            base.PageUnloaded();

            // When nothing is selected, the category falls back to Scenarios and the setup mode to
            // its enum default before the system information is saved.
            SystemInformation systemInformation = _systemInformationService.GetSystemInformation();
            systemInformation.LastGameModeCategory = SelectedGameModeCategory ?? GameModeCategory.Scenarios;
            systemInformation.LastMatchSetupMode = SelectedMatchSetupMode.GetValueOrDefault();
            _systemInformationService.SaveSystemInformation(systemInformation);

            SaveDirtyMission();

            SelectedMatchSetupViewModel?.PageUnloaded();

            // TogglePlayingVideo(false) publishes the stop event only because IsPlayingVideo is
            // still true at this point.
            if (IsPlayingVideo)
            {
                TogglePlayingVideo(false);
            }
        }

        /// <summary>
        /// Each command pairs an action with its can-execute check where one exists; commands
        /// without a check are always enabled.
        /// </summary>
        private void SetupCommands()
        {
            SelectModeCommand = new RelayCommand(SelectMode, CanSelectMode);
            SelectGamePlayCommand = new RelayCommand<GamePlayItemViewModel>(SelectGamePlay, CanSelectGamePlay);
            SelectSessionCommand = new AsyncRelayCommand(Do_OnSelectSelectSession, CanDo_OnSelectSelectSession);
            SelectMissionCommand = new RelayCommand(SelectMission, CanSelectMission);
            MoveMissionUpCommand = new RelayCommand(Do_OnMoveUpQueuedMission, CanDo_OnMoveUpQueuedMission);
            MoveMissionDownCommand = new RelayCommand(Do_OnMoveDownQueuedMission, CanDo_OnMoveDownQueuedMission);
            DeleteMissionCommand = new RelayCommand(Do_OnDeletedQueuedMission, CanDo_OnDeletedQueuedMission);
            AddMissionCommand = new RelayCommand(Do_OnAddMission, CanDo_OnAddMission);
            DuplicateMissionCommand = new RelayCommand(Do_OnDuplicateMissionAdd, CanDo_OnDuplicateMissionAdd);
            RefreshSessionsCommand = new RelayCommand(Do_OnRefreshMissions, CanDo_OnRefreshMissions);
            CreateSessionsInBarracksCommand = new RelayCommand(CreateSessionInBarracks);
            SwapTeamsCommand = new RelayCommand(Do_OnSwapTeams, CanDo_OnSwapTeams);
            WeaponCheckCommand = new RelayCommand(Do_OnChangeWeaponTest, CanDo_OnChangeWeaponTest);
            PlayVideoCommand = new RelayCommand(PlayVideo, CanPlayVideo);
            AutoAssignCommand = new RelayCommand(AutoAssign, _ => CanAutoAssign());
            ResetCommand = new RelayCommand(_ => Reset(), _ => CanReset());
            UnSelectAllSelectedHostDevicesCommand = new RelayCommand(_ => UnSelectAllSelectedHostDevices());
            FindDevicesCommand = new RelayCommand(_ => FindDevices(), _ => CanFindDevices());
            AssignLivePlayerCommand = new RelayCommand(x => AssignLivePlayer(x as HostDeviceViewModel));
            HostDeviceSelectedCommand = new RelayCommand(x => HostDeviceSelected(x as HostDeviceViewModel));
            SelectLivePlayerAssignmentRoleCommand = new RelayCommand(Do_OnLivePlayerTeamRoleChange);
            StopLiveLoadCommand = new RelayCommand(_ => StopLiveLoad());
            SwapEquipmentCommand = new RelayCommand(Do_OnOpenSwapEquipmentPopup);
            StopSwapPlayerLoadCommand = new RelayCommand(_ => StopSwapPlayerLoad());
            SwapLiveMissionGearCommand = new RelayCommand(Do_OnSwapGear);
        }

        #region Live Loading

        private bool CanFindDevices()
        {
            // Device discovery is allowed only when nothing is loading, a setup is selected and
            // not active, the match is either not loaded or already complete, and the setup
            // reports CcmConnected.
            var canFindDevices =
                !IsLoadingMatch &&
                !IsLoadingContent &&
                SelectedMatchSetupViewModel != null &&
                !SelectedMatchSetupViewModel.IsMatchActive &&
                (!SelectedMatchSetupViewModel.IsMatchLoaded || SelectedMatchSetupViewModel.IsMatchComplete) &&
                SelectedMatchSetupViewModel.CcmConnected;

            return canFindDevices;
        }

        private void FindDevices()
        {
            EventHub.Publish(new ArmoryFindDevicesRequestEventArgs(this));
        }

        /// <summary>
        /// Returns without doing anything when no role is chosen, the selected setup has no
        /// live-load index for that role, or the worker is already running.
        /// </summary>
        private void AssignLivePlayer(HostDeviceViewModel selectedHostDevice)
        {
            if (SelectedLivePlayerAssignmentRole == null)
            {
                return;
            }

            var availableLiveLoadIndexes =
                SelectedMatchSetupViewModel.MatchSetupPageViewModelContext.AvailableLiveLoadIndexes.
                    Where(x => x.RoleId == SelectedLivePlayerAssignmentRole.Id);

            if (!availableLiveLoadIndexes.Any())
            {
                return;
            }

            if (_liveLoadWorker.IsBusy)
            {
                return;
            }
            // After a StopLiveLoad the worker may still be finishing its cancellation; this polls
            // every 10 ms on the calling thread and gives up after 52 sleeps (about half a second)
            // if the cancellation is still pending.
            int i = 0;
            while (_liveLoadWorker.CancellationPending)
            {
                System.Threading.Thread.Sleep(10);
                if (i++ > 50)
                    return;
            }
            // CancelLiveLoad is cleared because StopLiveLoad leaves it true, and the device and
            // IsLiveLoading are set before the worker is started.
            SelectedLiveLoadHostDevice = selectedHostDevice;
            IsLiveLoading = true;
            SelectedMatchSetupViewModel.CancelLiveLoad = false;
            _liveLoadWorker.RunWorkerAsync();
        }

        private void HostDeviceSelected(HostDeviceViewModel hostDevice)
        {
            // Selection is refused once the mission is loaded or complete; this method only ever
            // selects and never deselects.
            if (IsMissionLoadedOrComplete || hostDevice == null)
                return;

            hostDevice.IsSelected = true;
        }

        private void StopLiveLoad()
        {
            if (IsLiveLoading)
            {
                // CancelAsync only requests cancellation, so the worker can still be pending when
                // AssignLivePlayer next runs, which is what its wait loop handles.
                _liveLoadWorker.CancelAsync();
            }

            // The cancel flag, IsLiveLoading and the popup are reset even when no live load was
            // running.
            SelectedMatchSetupViewModel.CancelLiveLoad = true;
            IsLiveLoading = false;
            LivePlayerAssignmentPopupOpen = false;
        }

        private void StopSwapPlayerLoad()
        {
            // Mirrors StopLiveLoad for the equipment-swap worker, setting CancelSwapPlayer and
            // closing the swap popup.
            if (LoadingSwappedPlayer)
            {
                _swapPlayerWorker.CancelAsync();
            }

            SelectedMatchSetupViewModel.CancelSwapPlayer = true;
            LoadingSwappedPlayer = false;
            ShowSwapEquipmentPopup = false;
        }

        private void UnSelectAllSelectedHostDevices()
        {
            var mission = SelectedMission;

            if (mission == null)
                return;

            // Deselects every selected host device, whether assigned or unassigned, of the
            // currently selected mission.
            mission.AllSelectedUnassignedAndAssignedHostDevices.ForEach(x => x.IsSelected = false);
        }

        #endregion

        #region Commands

        private bool CanAutoAssign()
        {
            return SelectedMatchSetupViewModel?.CanAutoAssign ?? false;
        }

        private bool CanReset()
        {
            return SelectedMatchSetupViewModel?.CanReset ?? false;
        }

        private void Reset()
        {
            // Assignments are reset against AvailableHostDeviceGroups, the device groups currently
            // offered to the page.
            SelectedMatchSetupViewModel.ResetAssignments(AvailableHostDeviceGroups);
        }

        private void AutoAssign(object obj)
        {
            SelectedMatchSetupViewModel.AutoAssign();
        }

        private void PlayVideo(object obj)
        {
            TogglePlayingVideo(!IsPlayingVideo);
        }

        /// <summary>
        /// A stop event is published whenever a video is playing, whatever the new state; starting
        /// is not published here but in OnAlternateVideoControlInitialized, which sends
        /// StartVideoEventArgs with the mission's video path.
        /// </summary>
        private void TogglePlayingVideo(bool shouldPlayVideo)
        {
            if (IsPlayingVideo)
            {
                EventHub.Publish(new StopVideoEventArgs());
            }

            IsPlayingVideo = shouldPlayVideo;

            // Alternate windows are refreshed after IsPlayingVideo changes so they reflect the new
            // state.
            AlternateWindowHelper.Instance.UpdateAlternateWindows();
        }

        private bool CanPlayVideo(object arg)
        {
            // Requires a loaded match whose selected mission's game mode type has a video file
            // according to DevicePathUtility.
            return LoadedMatch != null
                   && LoadedMatch.IsMatchLoaded
                   && DevicePathUtility.VideoExists(LoadedMatch.SelectedMission.GameModeType);
        }

        #endregion

        #region Setup

        private void SetupCollections()
        {
            // Modes are listed as Offline, Online, Scenario, so the initial selection below is
            // Offline.
            AvailableMatchSetupModeViewModels = new ObservableCollection<MatchSetupModeViewModel>(
                new[]
                {
                    new MatchSetupModeViewModel(MatchSetupMode.Offline, this),
                    new MatchSetupModeViewModel(MatchSetupMode.Online, this),
                    new MatchSetupModeViewModel(MatchSetupMode.Scenario, this)
                });
            AvailableGamePlayItemViewModels = new ObservableCollection<GamePlayItemViewModel>(
                new GamePlayItemViewModelEnumerable(SelectGamePlayCommand).ToList()
            );
            AvailableSessions = new ConcurrentObservableCollection<FacilitySessionViewModel>();
            AvailableMissions = new ConcurrentObservableCollection<GameModeViewModel>();
            QueuedMissions = new ObservableCollection<MatchSetupViewModel>();
            MissionHistory = new ObservableCollection<MatchSetupViewModel>();

            // Lets WPF bindings read these two collections under their lock objects when they are
            // changed from a non-UI thread.
            BindingOperations.EnableCollectionSynchronization(QueuedMissions, QueuedMissionsLock);
            BindingOperations.EnableCollectionSynchronization(MissionHistory, MissionHistoryLock);

            // Both selections default to the first entry, so neither starts out null.
            SelectedMatchSetupModeViewModel = AvailableMatchSetupModeViewModels.First();
            SelectedGamePlayItemViewModel = AvailableGamePlayItemViewModels.First();

            MasterSessionHostDeviceGroups = new ConcurrentObservableCollection<HostDeviceGroupViewModel>();
            MasterArmoryHostDeviceGroups = new ObservableCollection<HostDeviceGroupViewModel>();
            AvailableHostDevicesNotInGame = new ConcurrentObservableCollection<HostDeviceViewModel>();
            AvailableLiveMissionGearSwapDevices = new ObservableCollection<HostDeviceViewModel>();

            EventHub.Subscribe<ArmorySynchronizeOccurredEventArgs>(OnArmorySynchronizeOccurredEventArgs);
            EventHub.Subscribe<AlternateWindowChangedEventArgs>(OnAlternateWindowChangedEventArgs);
            EventHub.Subscribe<AlternateVideoControlMediaEndedEventArgs>(OnAlternateVideoControlMediaEnded);
            EventHub.Subscribe<AlternateVideoControlInitalizaedEventArgs>(OnAlternateVideoControlInitialized);
        }

        private void OnAlternateVideoControlMediaEnded(AlternateVideoControlMediaEndedEventArgs obj)
        {
            // Ignores the event when no video is playing, so a late media-ended notice does not
            // refresh the windows again.
            if (!IsPlayingVideo) return;

            IsPlayingVideo = false;

            AlternateWindowHelper.Instance.UpdateAlternateWindows();
        }

        private void OnAlternateVideoControlInitialized(AlternateVideoControlInitalizaedEventArgs obj)
        {
            // Without a loaded match there is no mission to take a video path from, so nothing is
            // started.
            if (LoadedMatch == null) return;

            var filePath = DevicePathUtility.GetVideoPath(LoadedMatch.SelectedMission.GameModeType);

            EventHub.Publish(new StartVideoEventArgs(filePath));
        }
        #endregion

        /// <summary>
        /// Takes the worker thread's queued matches and leaves everything unchanged when
        /// CanCreateDefaultMission rejects them.
        /// </summary>
        private void LoadDefaultMission(List<Match> workerThreadQueuedMatches)
        {
            if (!CanCreateDefaultMission(workerThreadQueuedMatches)) return;

            Debug.WriteLine("{0}::{1}", MethodBase.GetCurrentMethod().ReflectedType?.Name, MethodBase.GetCurrentMethod().Name);

            // The builder is seeded with the current setup mode, game-play item and session, and
            // SelectedMatchSetupChanged is registered as its change callback.
            SelectedMatchSetupViewModel = new MatchSetupViewModel.Builder(SelectedMatchSetupMode.GetValueOrDefault(), SelectedGamePlayItemViewModel, SelectedSession)
                .ForDefault(this)
                .Build(SelectedMatchSetupChanged);

            // The default mission is assigned before ToMatch below, so the stored match includes
            // it.
            AssignDefaultMission();

            QueuedMissions.AddOnUi(SelectedMatchSetupViewModel);

            AssignSelectedMatchSetup(SelectedMatchSetupViewModel);

            // The setup is converted to a Match using SelectedMatchSetupOrder and saved; the id
            // returned by CreateMatch is kept so later changes refer to the same stored match.
            var match = SelectedMatchSetupViewModel.ToMatch(SelectedMatchSetupOrder);

            SelectedMatchSetupViewModel.MatchId = _matchService.CreateMatch(match);
        }

        private void AssignDefaultMission()
        {
            var missions = LoadMissions();
            // The MatchModeFeature license decides which mission the rule-based categories start
            // with.
            var missionsEnabled = LicenseProvider.IsFeatureEnabled("MatchModeFeature");

            switch (SelectedGameModeCategory)
            {
                // For these six categories, a licensed install defaults to the first Match-type
                // mission and an unlicensed one to the first Cluster mission won by team; the list
                // must contain such an entry, since First throws otherwise.
                case GameModeCategory.Scenarios:
                case GameModeCategory.Attack:
                case GameModeCategory.MeShoot:
                case GameModeCategory.Arcade:
                case GameModeCategory.PrideChase:
                case GameModeCategory.MirageM60:
                    //Make default for match mode
                    SelectedMission = missions.First(x => missionsEnabled ?
                        x.GameModeType == GameModeType.Match : x.GameModeType == GameModeType.Cluster && x.WinningMode == WinningMode.Team);
                    break;
                default:
                    SelectedMission = missions.First();
                    break;
            }

            // Host device groups are reset after the mission changes so they match the new default
            // mission.
            ResetHostDeviceGroups(false);
        }

        private async Task ClearQueuedMissions()
        {
            // Each queued setup is disposed and the collection cleared on the UI thread, which
            // keeps bound views in step with the change.
            await UiThread.Invoke(() =>
            {
                QueuedMissions.ForEach(x => x.Dispose());
                QueuedMissions.Clear();
            });
        }

        private async Task<List<Match>> LoadQueuedMissions()
        {
            Debug.WriteLine("{0}::{1}", MethodBase.GetCurrentMethod().ReflectedType?.Name, MethodBase.GetCurrentMethod().Name);

            // Session id and time are read before the queue is cleared, since clearing can change
            // the selected setup.
            var sessionId = SelectedSession?.FacilitySessionId;
            var sessionDateTime = SelectedSession?.DateTimeUtc;

            await ClearQueuedMissions();

            LoadMissions();

            // Online mode with no session returns null without loading, except for Firefight,
            // which loads matches even without a session.
            if (SelectedMatchSetupModeViewModel.IsOnline && !sessionId.HasValue &&
                SelectedGamePlayItemViewModel.Category != GameModeCategory.Firefight)
                return null;

            // With no category selected the match type falls back to MatchType.Match.
            var matchType = SelectedGameModeCategory?.ToMatchType(SelectedMatchSetupModeViewModel.IsOnline) ?? MatchType.Match;

            var queuedMatches = _matchService.GetMatchHistory(sessionId, sessionDateTime, matchType, 100, false, GetFacilityId()).ToList();

            if (queuedMatches.Any())
            {
                // Stored matches are rebuilt in ascending Order, so the queue and its first,
                // selected entry follow the saved order.
                var queuedMissions = queuedMatches
                    .OrderBy(x => x.Order).Select(match =>
                        new MatchSetupViewModel.Builder(
                            SelectedMatchSetupMode.GetValueOrDefault(),
                            SelectedGamePlayItemViewModel,
                            SelectedSession)
                            .ForLoadQueuedMissions(this, match)
                            .WithActiveMatch(ActiveLoadedMission)
                            .Build(SelectedMatchSetupChanged))
                    .ToList();

                // A queue built for another team layout is discarded: under Mixed any non-Cluster
                // match with two or fewer teams triggers it, under TwoBlue any non-Cluster match
                // with more than two. For example, a Mixed setup finding a stored Match with 2
                // teams deletes every queued match and returns null.
                if ((GameModeConfiguration == GameModeConfiguration.Mixed &&
                     queuedMatches.Any(x => x.GameModeType != GameModeType.Cluster && x.MatchTeams.Count <= 2)) ||
                    (GameModeConfiguration == GameModeConfiguration.TwoBlue &&
                     queuedMatches.Any(x => x.GameModeType != GameModeType.Cluster && x.MatchTeams.Count > 2)))
                {
                    queuedMissions.ForEach(q => _matchService.DeleteMatch(q.MatchId));

                    return null;
                }

                // The rebuilt setups are added on the UI thread before the first is selected and
                // the queue order is reassigned.
                QueuedMissions.AddRangeOnUi(queuedMissions);

                SelectedMatchSetupViewModel = queuedMissions.First();
                AssignSelectedMatchSetup(SelectedMatchSetupViewModel);

                AssignQueuedMissionOrder();

                // Raised by hand because the queue and history collections changed.
                OnPropertyChanged(c => c.HasMissionHistoryOrQueuedMissions);
            }

            // Returns the loaded list even when it is empty; only the early exits above return
            // null.
            return queuedMatches;
        }

        #endregion
    }
}
