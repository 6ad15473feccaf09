/*
 * Loads and refreshes the play page's match setup state: mission history, host device groups from
 * an online or unranked session or from the armory, the session list, and the mode and game play
 * restored from saved system information. The selection handlers for mode, game play, session and
 * mission close their popup, save any dirty mission, and move the slow reload work onto a
 * thread-pool thread. They raise IsLoadingContent around that work and call
 * RelayCommand.FireCanExecuteChanged both before and after it. Code running on worker threads
 * reaches bound collections through UiThread.Invoke or the OnUi collection helpers. Where a
 * handler reloads missions, queued missions are awaited first and then handed to
 * LoadDefaultMission, and host device groups are assigned afterwards.
 */
using TalroDor.Data;
using TalroDor.Data.Services;
using TalroDor.Web.Data.Models;
using TalroDor.Desktop.ViewModels.Extensions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using PelbeNo.Common.Enums;
using PelbeNo.Windows;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Utility;
using PelbeNo.Windows.Extensions;
using PelbeNo.Windows.ViewModels;
using PelbeNo.Windows.Collections;
using TalroDor.Common.Interfaces;
using PelbeNo.Common.Utility;
using PelbeNo.Common.Services;
using PelbeNo.Common.Interfaces;
using TalroDor.Common.Enums;
using TalroDor.Data.Transports;
using TalroDor.Web.Data.Client;
using TalroDor.Web.Data.Helpers;
using DeviceType = PelbeNo.Common.Enums.DeviceType;
using TalroDor.Common.Extensions;
using TalroDor.Web.Data.TransferModels;
using PelbeNo.Common.Extensions;
using UiThread = PelbeNo.Windows.Utility.UiThread;
using Match = TalroDor.Data.Match;

namespace TalroDor.Desktop.ViewModels
{
    public partial class PlayPageViewModel : IcePageViewModel<PlayPageViewModel>, IPlayPage
    {
        #region Helper Methods
     
        /// <summary>
        /// Rebuilds MissionHistory for the current mode, game play category and session, and
        /// recomputes WinLossDelta from the matches returned. It runs on worker threads, so
        /// clearing goes through UiThread.Invoke and adding goes through AddOnUi.
        /// </summary>
        private void LoadMissionHistory()
        {
            // Both values are null when no session is selected, and they are passed on to the
            // match service as they are.
            var facilitySessionId = SelectedSession?.FacilitySessionId;
            var sessionDateTimeUtc = SelectedSession?.DateTimeUtc;

            // With no category the null-conditional chain yields null, and the nullable cast lets
            // it fall back to MatchType.Unknown.
            var matchType = (MatchType?)SelectedGameModeCategory?.ToMatchType(SelectedMatchSetupModeViewModel.IsOnline) ?? MatchType.Unknown;

            List<Match> matchDesktopArchiveCollection;

            // Reset before any early return, so a skipped or empty history leaves the delta at
            // zero.
            WinLossDelta = 0;

            UiThread.Invoke(() =>
            {
                // Old entries are disposed before removal, because the list owns the view models
                // it shows.
                MissionHistory.ForEach(x => x.Dispose());
                MissionHistory.Clear();
            });

            // In online mode history depends on a session, so with none selected the list stays
            // empty and the notifications at the end are not raised.
            if (SelectedMatchSetupModeViewModel.IsOnline && facilitySessionId == null)
                return;

            // The result is materialized once, so it can be tested for emptiness and then ordered
            // without querying the service again.
            matchDesktopArchiveCollection = _matchService.GetMatchHistory(facilitySessionId, sessionDateTimeUtc, matchType, 5, true, GetFacilityId()).ToList();

            if (!matchDesktopArchiveCollection.Any())
                return;

            // Oldest completion first, so the list and the win/loss accumulation both follow
            // completion order.
            foreach (var matchDesktopArchive in matchDesktopArchiveCollection.OrderBy(x => x.Completed))
            {
                // Each archived match becomes a history view model built from the currently
                // selected mode, game play and session.
                var matchHistoryViewModel = new MatchSetupViewModel.Builder(SelectedMatchSetupMode.GetValueOrDefault(), SelectedGamePlayItemViewModel, SelectedSession)
                    .ForHistory(this, matchDesktopArchive)
                    .Build(SelectedMatchSetupChanged);

                matchHistoryViewModel.Dispose();

                MissionHistory.AddOnUi(matchHistoryViewModel);
                // Called once per archived match and adds to WinLossDelta, which starts from the
                // zero set above.
                AssignWinLossDelta(matchDesktopArchive);
            }

            // Counts and flags derived from MissionHistory are announced on the UI thread only
            // after every entry has been added.
            UiThread.Invoke(() =>
            {
                OnPropertyChanged(c => c.MissionsPlayedDisplay);
                OnPropertyChanged(c => c.MissionsPlayedTimeDisplay);
                OnPropertyChanged(c => c.HasMissionHistoryOrQueuedMissions);
            });
        }

        /// <summary>
        /// Replaces MasterSessionHostDeviceGroups with one group per team of an online session.
        /// Each group holds that team's reservations converted to host devices.
        /// </summary>
        private void LoadSessionDevices(FacilitySessionDetailTransportModel details, bool fullRefresh)
        {
            try
            {
                var sessionTeams = details.GetTeams(true).ToList();

                // The projection is materialized inside the try, so a failure while converting
                // reservations is caught below and is not deferred to the UI-side enumeration.
                var hostDeviceGroups = sessionTeams.Select(team =>
                                            new
                                            {
                                                team,
                                                hostDevices = team.Reservations.Select(r => r.ToHostDevice(team))
                                            })
                                            .Select(a =>
                                                new HostDeviceGroupViewModel(a.team, a.hostDevices))
                                            .ToList();

                MasterSessionHostDeviceGroups.ClearAndAddRangeOnUi(hostDeviceGroups);

                UiThread.Invoke(() =>
                {
                    // A full refresh resets the groups through ResetHostDeviceGroups(true).
                    // Otherwise only AssignAvailableHostDeviceGroups runs.
                    if (fullRefresh)
                        ResetHostDeviceGroups(true);
                    else
                        AssignAvailableHostDeviceGroups();
                });
            }
            catch (Exception)
            {
                // Any exception from building the groups or from the UI update is reported as a
                // single error notification and is not rethrown.
                _notificationService.Error("Error loading session, please try again.");
            }
        }


        /// <summary>
        /// Unranked counterpart of LoadSessionDevices. A null session is ignored, and there is no
        /// try/catch here, so exceptions reach the caller.
        /// </summary>
        private void LoadUnrankedSessionDevices(UnrankedSession details, bool fullRefresh)
        {
            if (details is null)
                return;

            var sessionTeams = details.GetTeams(true).ToList();

            // Not materialized, so reservations are converted only when ClearAndAddRangeOnUi
            // enumerates the sequence.
            var hostDeviceGroups = sessionTeams.Select(team =>
                                                new HostDeviceGroupViewModel(team, team.Reservations.Select(r => r.ToHostDevice(team))));

            MasterSessionHostDeviceGroups.ClearAndAddRangeOnUi(hostDeviceGroups);

            UiThread.Invoke(() =>
            {
                if (fullRefresh)
                    ResetHostDeviceGroups(true);
                else
                    AssignAvailableHostDeviceGroups();
            });
        }

        /// <summary>
        /// Rebuilds MasterArmoryHostDeviceGroups from the facility's equipment transport. Each
        /// equipment group becomes one group holding only the devices whose type is a host device,
        /// sorted by player name.
        /// </summary>
        private void LoadArmoryDevices()
        {
            var equipmentTransport = _armoryService.GetEquipmentTransport(GetFacilityId());

            // Existing groups are disposed before the list is cleared. This collection is changed
            // directly, not through the OnUi helpers.
            MasterArmoryHostDeviceGroups.ForEach(x => x.Dispose());
            MasterArmoryHostDeviceGroups.Clear();

            foreach (var equipmentTransportEquipmentGroup in equipmentTransport.EquipmentGroupTransports)
            {
                // Each device goes through CreateHostDevice, which may fetch its group from the
                // armory service.
                var hostDevices = equipmentTransportEquipmentGroup.ArmoryDevices.Where(x => x.DeviceType.IsHostDevice()).Select(CreateHostDevice).OrderBy(x=>x.PlayerName);

                var model = new HostDeviceGroupViewModel(equipmentTransportEquipmentGroup.ArmoryDeviceGroup, hostDevices);

                MasterArmoryHostDeviceGroups.Add(model);
            }

            // AvailableHostDeviceGroups is announced again once the armory groups have been
            // replaced.
            OnPropertyChanged(c => c.AvailableHostDeviceGroups);
        }

        /// <summary>
        /// Returns a new list holding only the vests and accessories among MasterArmoryHostDevices.
        /// </summary>
        internal List<HostDeviceViewModel> GetAvailableTargets()
        {
            var availableTargets = MasterArmoryHostDevices.Where(x => x.DeviceType == DeviceType.Vest || x.DeviceType == DeviceType.Accessory).ToList();
            return availableTargets;
        }

        /// <summary>
        /// Restores the last used match setup mode and game play category from saved system
        /// information. When a saved choice is missing or disabled, it falls back to the first
        /// entry of each list.
        /// </summary>
        void LoadSystemInformation()
        {
            var systemInformation = _systemInformationService.GetSystemInformation();

            // FindIndex returns -1 when the saved mode is not listed, and Math.Max turns that into
            // 0. Example: a saved mode with no matching view model gives -1, which becomes 0.
            var selectedMatchSetupModeIndex = Math.Max(0, AvailableMatchSetupModeViewModels.FindIndex(x => x.MatchSetupMode == systemInformation.LastMatchSetupMode));

            // A mode that is found but disabled also falls back to index 0. Index 0 itself is not
            // checked for being enabled.
            if (!AvailableMatchSetupModeViewModels[selectedMatchSetupModeIndex].IsFeatureEnabled)
                selectedMatchSetupModeIndex = 0;

            SelectMatchSetupModeIndex = selectedMatchSetupModeIndex;
            SelectedMatchSetupModeViewModel = AvailableMatchSetupModeViewModels[selectedMatchSetupModeIndex];

            // A saved NoTeam category is never restored. Team is used in its place.
            var selectedModeCategory = systemInformation.LastGameModeCategory == GameModeCategory.NoTeam ?
                                       GameModeCategory.Team : 
                                       systemInformation.LastGameModeCategory;

            // Each game play item is checked against the chosen mode's online and unranked flags
            // before the category search.
            AvailableGamePlayItemViewModels.ForEach(x => x.CanSelectGamePlay(SelectedMatchSetupModeViewModel.IsOnline, SelectedMatchSetupModeViewModel.IsUnranked));

            var selectedGamePlayItemIndex = AvailableGamePlayItemViewModels.FindIndex(x => x.Category == selectedModeCategory);

            // A category with no matching item (-1), or a matching item that is disabled, falls
            // back to index 0.
            if (selectedGamePlayItemIndex < 0 || !AvailableGamePlayItemViewModels[selectedGamePlayItemIndex].IsFeatureEnabled)
                selectedGamePlayItemIndex = 0;

            SelectedGamePlayItemIndex = selectedGamePlayItemIndex;
            
            SelectedGamePlayItemViewModel = AvailableGamePlayItemViewModels[selectedGamePlayItemIndex];

            // The game mode type is always reset to Standard, whatever was saved.
            SelectedGameModeType = GameModeType.Standard;

            GameModeConfiguration = systemInformation.GameModeConfiguration;
        }

        private HostDeviceViewModel CreateHostDevice(ArmoryDevice armoryDevice)
        {
            // Uses the group already attached to the device when there is one. Otherwise it looks
            // the group up by ArmoryDeviceGroupId.
            var armoryDeviceGroup = armoryDevice.ArmoryDeviceGroup ?? _armoryService.GetArmoryDeviceGroup(armoryDevice.ArmoryDeviceGroupId);

            var model = new HostDeviceViewModel(armoryDevice, armoryDeviceGroup);

            return model;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Mode selection is blocked while a match is loading, and is allowed only for an enabled
        /// MatchSetupModeViewModel.
        /// </summary>
        private bool CanSelectMode(object arg)
        {
            if (IsLoadingMatch)
                return false;

            var mode = arg as MatchSetupModeViewModel;

            return mode != null && mode.IsFeatureEnabled;
        }

        private void SelectMode(object obj)
        {
            IsLoadingContent = true;
            IsModePopupOpen = false;

            var matchSetupModeViewModel = obj as MatchSetupModeViewModel;

            // Choosing the current mode only clears the loading flag. A null argument with no
            // current mode also lands here.
            if (SelectedMatchSetupModeViewModel == matchSetupModeViewModel)
            {
                IsLoadingContent = false;
                return;
            }

            //Do on another thread since it makes calls to the web.
            ThreadPool.QueueUserWorkItem(async s => 
            {
                // Runs while the old mode is still selected, before the mode is switched and the
                // missions are cleared.
                SaveDirtyMission();

                SelectedMatchSetupModeViewModel = matchSetupModeViewModel;

                ClearMissionsAndHistory();
                LoadSessions();
                // Queued missions are awaited and passed to LoadDefaultMission, so the default
                // mission is chosen from the freshly loaded queue.
                var workerThreadQueuedMatches = await LoadQueuedMissions();

                LoadDefaultMission(workerThreadQueuedMatches);

                AssignAvailableHostDeviceGroups();

                OnPropertyChanged(c => c.HideSetupScreen);
                OnPropertyChanged(c => c.IsMissingSession);
                OnPropertyChanged(c => c.CanAssignSession);
                IsLoadingContent = false;
                RelayCommand.FireCanExecuteChanged();
            });


            // Fires on the calling thread, so commands see IsLoadingContent as true while the
            // worker runs. The worker fires again when it finishes.
            RelayCommand.FireCanExecuteChanged();
        }
        /// <summary>
        /// Game play selection needs no match loading, a non-null item, and an item that is
        /// selectable for the current mode's online and unranked flags.
        /// </summary>
        bool CanSelectGamePlay(GamePlayItemViewModel gamePlayItemViewModel) { return !IsLoadingMatch && gamePlayItemViewModel != null && gamePlayItemViewModel.CanSelectGamePlay(SelectedMatchSetupModeViewModel.IsOnline, SelectedMatchSetupModeViewModel.IsUnranked); }
        private void SelectGamePlay(GamePlayItemViewModel gamePlayItemViewModel)
        {
            IsLoadingContent = true;
            IsGamePlayPopupOpen = false;


            // A null item or the current item only clears the loading flag.
            if (gamePlayItemViewModel == null || SelectedGamePlayItemViewModel == gamePlayItemViewModel)
            {
                IsLoadingContent = false;
                return;
            }

            ThreadPool.QueueUserWorkItem(async s => 
            {
                SaveDirtyMission();

                SelectedGamePlayItemViewModel = gamePlayItemViewModel;

                // Unlike a mode change, this reload also reloads the available missions and the
                // mission history for the new game play.
                LoadSessions();
                LoadMissions();
                var workerThreadQueuedMatches = await LoadQueuedMissions();

                LoadDefaultMission(workerThreadQueuedMatches);
                LoadMissionHistory();

                AssignAvailableHostDeviceGroups();

                OnPropertyChanged(c => c.HideSetupScreen);
                OnPropertyChanged(c => c.IsMissingSession);
                OnPropertyChanged(c => c.CanAssignSession);
                OnPropertyChanged(c => c.AvailableMissions);
                IsLoadingContent = false;
                RelayCommand.FireCanExecuteChanged();
            });


            RelayCommand.FireCanExecuteChanged();
        }

        /// <summary>
        /// Online mode fetches facility session details, with Team as the default session mode.
        /// Unranked mode fetches unranked session details. In any other mode only the selection
        /// changes. The web call is awaited before the worker is queued.
        /// </summary>
        private async Task OnSelectSession(FacilitySessionViewModel selectedSession)
        {
            IsSessionPopupOpen = false;

            // Reselecting the current session only closes the popup.
            if (SelectedSession == selectedSession)
                return;

            SaveDirtyMission();


            SelectedSession = selectedSession;

            if (SelectedMatchSetupModeViewModel.IsOnline)
            {
                var facilitySessionDetails = await WebApiService.GetFacilitySessionDetails(SelectedSession.FacilitySessionId, SelectedSession.DateTimeUtc, GetSessionModeOrDefault(SessionMode.Team));

                IsLoadingContent = true;

                var details = facilitySessionDetails;
                ThreadPool.QueueUserWorkItem(async s => 
                {
                    // Null details skip the device reload, but queued missions, the default
                    // mission and history are still reloaded.
                    if (details != null)
                        LoadSessionDevices(details, false);

                    var workerThreadQueuedMatches = await LoadQueuedMissions();

                    LoadDefaultMission(workerThreadQueuedMatches);
                    LoadMissionHistory();

                    AssignAvailableHostDeviceGroups();

                    OnPropertyChanged(c => c.HideSetupScreen);
                    OnPropertyChanged(c => c.IsMissingSession);

                    IsLoadingContent = false;
                    // Cleared once the new session's data has been loaded.
                    LastCompletedMatch = null;
                    RelayCommand.FireCanExecuteChanged();
                });
            }
            else
            if (SelectedMatchSetupModeViewModel.IsUnranked)
            {
                var unrankedSession = await WebApiService.GetUnrankedSessionDetails(SelectedSession.FacilitySessionId);

                var details = unrankedSession;
                ThreadPool.QueueUserWorkItem(async x => 
                {
                    if (details != null)
                        LoadUnrankedSessionDevices(details, false);

                    var workerThreadQueuedMatches = await LoadQueuedMissions();

                    LoadDefaultMission(workerThreadQueuedMatches);
                    LoadMissionHistory();

                    AssignAvailableHostDeviceGroups();

                    OnPropertyChanged(c => c.HideSetupScreen);
                    OnPropertyChanged(c => c.IsMissingSession);

                    IsLoadingContent = false;
                    LastCompletedMatch = null;
                    RelayCommand.FireCanExecuteChanged();
                });
            }

            RelayCommand.FireCanExecuteChanged();
        }

        /// <summary>
        /// Mission selection is blocked while a match is loading, and is allowed only for an
        /// enabled GameModeViewModel.
        /// </summary>
        private bool CanSelectMission(object arg)
        {
            if (IsLoadingMatch)
                return false;

            var game = arg as GameModeViewModel;

            return game != null && game.IsFeatureEnabled;
        }
        private void SelectMission(object obj)
        {
            IsSelectingMission = true;

            IsMissionPopupOpen = false;

            var mission = obj as GameModeViewModel;

            if (mission == null)
                return;

            SaveDirtyMission();

            // When the same mission is picked again, the picked view model is updated from
            // SelectedMission's current game mode, so edits made to the selected copy are kept.
            if (mission.Equals(SelectedMission))
            {
                mission.Update(SelectedMission.ToGameMode());
            }

            // Marks only the mission whose Id matches as selected, and clears the flag on all
            // others.
            AvailableMissions.ForEach(x => x.IsSelected = x.Id == mission.Id);

            ThreadPool.QueueUserWorkItem(s =>
            {
                //This will prevent a re-entrant loop from re-selecting a mission while we are in the middle of selecting one from a new set of missions.
                if (IsLoadingContent)
                    return;

                // Set inside the worker, after the re-entrancy check, so a concurrent selection
                // sees it and returns.
                IsLoadingContent = true;

                // Adding path: reload the game mode by Id, using Team when no category is
                // selected, then build a new setup and queue it. After that, order the queue,
                // select the setup, reset the device groups, and persist the new match.
                if (IsAddingMission)
                {
                    var gameMode = _gameModeService.GetGameModes(SelectedGameModeCategory.GetValueOrDefault(GameModeCategory.Team), true).FirstOrDefault(x => mission.Id == x.Id);

                    // If the service has no game mode with that Id, the picked view model is used
                    // unchanged.
                    if (gameMode != null)
                        mission = new GameModeViewModel(gameMode, SelectedGameModeCategory.GetValueOrDefault(GameModeCategory.Team), GameModeConfiguration, new List<HostDeviceGroupViewModel>(), GetActiveMatchSetupViewModel, null);

                    SelectedMatchSetupViewModel = new MatchSetupViewModel.Builder(SelectedMatchSetupMode.GetValueOrDefault(), SelectedGamePlayItemViewModel, SelectedSession)
                        .ForSelect(this, mission)
                        .WithActiveMatch(ActiveLoadedMission)
                        .Build(SelectedMatchSetupChanged);

                    SelectedMatchSetupViewModel.SelectedMission.AssignPropertyChanged();
                    // The setup is queued and ordered before it is converted to a match, so
                    // ToMatch below runs after both AssignQueuedMissionOrder and
                    // AssignSelectedMatchSetup.
                    QueuedMissions.AddOnUi(SelectedMatchSetupViewModel);

                    AssignQueuedMissionOrder();

                    AssignSelectedMatchSetup(SelectedMatchSetupViewModel);

                    ResetHostDeviceGroups(false);

                    var match = SelectedMatchSetupViewModel.ToMatch(SelectedMatchSetupOrder, false);
                    // CreateMatch returns the id that links this setup to its stored match.
                    SelectedMatchSetupViewModel.MatchId = _matchService.CreateMatch(match, false);

                    IsAddingMission = false;
                }
                else
                {
                    // Editing path: the selected mission becomes a clone, so later edits do not
                    // touch the entry in AvailableMissions. The existing match is then updated.
                    SelectedMission = mission.Clone();

                    ResetHostDeviceGroups(false);
                    _matchService.UpdateMatch(SelectedMatchSetupViewModel.ToMatch(SelectedMatchSetupOrder, false), true);
                }

                OnPropertyChanged(c => c.HasSelectedMission);
                OnPropertyChanged(c => c.MissionIconPath);

                IsLoadingContent = false;
                IsSelectingMission = false;
                RelayCommand.FireCanExecuteChanged();
            });
        }

        #endregion

        #region Session Methods

        /// <summary>
        /// async void, so SelectMode and SelectGamePlay go on to their next steps without waiting
        /// for sessions to load. LoadingSessions drops calls that overlap one already running.
        /// </summary>
        async void LoadSessions(bool removeSelectedSession = true)
        {
            if (LoadingSessions)
                return;

            if (removeSelectedSession)
                SelectedSession = null;

            // Modes that are neither online nor unranked have no sessions. The list is emptied
            // before LoadingSessions is set.
            if (!SelectedMatchSetupModeViewModel.IsOnline && !SelectedMatchSetupModeViewModel.IsUnranked)
            {
                await AvailableSessions.ClearOnUi();

                return;
            }

            LoadingSessions = true;

            // An unset date defaults to today's local date.
            if (SessionDate == default)
                SessionDate = DateTime.Now.Date;

            if (SelectedMatchSetupModeViewModel.IsOnline)
            {
                // Local midnight of SessionDate is converted to UTC while ignoring DST, and the
                // window spans 27 hours. Example: at UTC-5, midnight is 05:00 UTC and the end is
                // 08:00 UTC the next day, which is 03:00 local.
                var startDateTime = SessionDate.AddHours(0).ConvertTimeToUtcIgnoreDst(TimeZoneInfo.Local);
                var endDateTime = startDateTime.AddHours(27);
                // The category is mapped through its online match type to a session mode, or
                // Unknown when there is no category. GetSessionModeOrDefault may then replace it.
                var sessionMode = SelectedGameModeCategory?.ToMatchType(true).ToSessionMode() ?? SessionMode.Unknown;

                var sessions = (await WebApiService.GetFacilitySessions(GetSessionModeOrDefault(sessionMode), startDateTime, endDateTime)).OrderBy(s => s.SessionDateTime).Select(s => new FacilitySessionViewModel(s));

                await AvailableSessions.ClearAndAddRangeOnUi(sessions);
            }
            else
            {
                var startDateTime = SessionDate.Date;
                // Unranked sessions are requested by date only and sorted by name.
                var sessions = (await WebApiService.GetUnrankedSessions( startDateTime)).OrderBy(x=>x.Name).Select(s => new FacilitySessionViewModel(s));

                await AvailableSessions.ClearAndAddRangeOnUi(sessions);
            }

            OnPropertyChanged(c => c.HasSessions);
            OnPropertyChanged(c => c.HideSetupScreen);

            LoadingSessions = false;
            RelayCommand.FireCanExecuteChanged();
        }

        /// <summary>
        /// Lets the selected game play item supply a different session mode. With no item selected,
        /// the given mode is returned unchanged.
        /// </summary>
        private SessionMode GetSessionModeOrDefault(SessionMode sessionMode)
        {
            var selectedSessionMode = SelectedGamePlayItemViewModel?.GetSessionModeOrDefault(sessionMode) ?? sessionMode;

            return selectedSessionMode;
        }

        private void CreateSessionInBarracks(object obj)
        {
            // The command argument is unused. The management calendar page is opened in an
            // external process through _processService.
            var processStartInfo = new ProcessStartInfo("http://portal.example/Management/Management/Calendar");

            _processService.StartProcess(processStartInfo);
        }

        #endregion
    }
}
