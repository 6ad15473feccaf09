/*
 * Manages the play page's mission workflow: it loads the available game modes, and it adds,
 * duplicates, reorders and deletes queued match setups. It also keeps the selected setup in step
 * across the queued, history and icon selection lists. Queue changes end in
 * AssignQueuedMissionOrder, which rebuilds Order and the first/last flags from list position, and
 * in AssignSelectedMatchSetup, which applies the selection on the UI thread. Armory
 * synchronization events update the master host device group and device lists incrementally and
 * pass each change to every queued and history mission. Matches are saved through the match
 * service, and session details are refreshed from the web API.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using TalroDor.Desktop.ViewModels.Interfaces;
using TalroDor.Common.Enums;
using TalroDor.Common.Extensions;
using TalroDor.Desktop.ViewModels.EventArguments;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Converters;
using PelbeNo.Windows.Enums;
using PelbeNo.Windows.EventArguments;
using PelbeNo.Windows.Extensions;
using PelbeNo.Windows.ViewModels;
using PelbeNo.Windows.Utility;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using TalroDor.Data;
using TalroDor.Data.SQL.EventArguments;
using TalroDor.Desktop.ViewModels.Extensions;
using TalroDor.Desktop.ViewModels.Helpers;
using PelbeNo.Common.Languages;
using GameModeTeam = TalroDor.Data.GameModeTeam;
using Match = TalroDor.Data.Match;

namespace TalroDor.Desktop.ViewModels
{
    public partial class PlayPageViewModel : IcePageViewModel<PlayPageViewModel>, IPlayPage
    {
        #region Private Methods

        /// <summary>
        /// Builds the mission view models for the selected category and publishes them to
        /// AvailableMissions, returning the same list. When no category is selected, Scenario is
        /// used for both the load and each view model.
        /// </summary>
        private List<GameModeViewModel> LoadMissions()
        {
            var missions = _gameModeService.GetGameModes(SelectedGameModeCategory ?? GameModeCategory.Scenario, true).ToList();

            // In Standard configuration, any mission with a team named by
            // DisplayResources.Monsters has those teams removed through the service. The list is
            // then fetched again, because the entities loaded first still describe the old team
            // layout.
            if (GameModeConfiguration == GameModeConfiguration.Standard)
            {
                foreach (var missionToFix in missions.Where(x => x.GameModeTeams.Any(t => t.Name == DisplayResources.Monsters)))
                {
                    _gameModeService.RemoveMonsterTeams(missionToFix);
                }

                //Need to reload missions since we changed how they are represented
                missions = _gameModeService.GetGameModes(SelectedGameModeCategory ?? GameModeCategory.Scenario, true).ToList();
            }


            // Each view model starts with an empty host device group list and is sorted by name,
            // so the display order does not depend on the order the service returns.
            var gameModes = missions
                .Select(x => new GameModeViewModel(x, SelectedGameModeCategory ?? GameModeCategory.Scenario, GameModeConfiguration, new List<HostDeviceGroupViewModel>(), GetActiveMatchSetupViewModel))
                .OrderBy(x => x.Name)
                .ToList();

            // Assumes at least one mission is returned; First throws on an empty list.
            HoveredMission = gameModes.First();

            // The handler is attached here so that changes on any listed mission reach
            // MissionViewModelPropertyChanged.
            foreach (var mission in gameModes) mission.PropertyChanged += MissionViewModelPropertyChanged;

            AvailableMissions.ClearAndAddRangeOnUi(gameModes);

            return gameModes;
        }

        /// <summary>
        /// Opens the mission popup in list mode. In icon mode it clears every icon's selection, so
        /// the next pick starts from nothing. Both paths set IsAddingMission.
        /// </summary>
        private void AddMission()
        {
            if (!UseIconMissionSelection)
            {
                IsMissionPopupOpen = true;
            }
            else
            {
                AvailableMissions.ForEach(x => x.IsSelected = false);
            }
            IsAddingMission = true;
        }

        /// <summary>
        /// Copies the selected match setup into a new queued match on a worker thread.
        /// IsLoadingContent is checked before queuing and again inside the worker, because it can
        /// be set between the two checks.
        /// </summary>
        private void DuplicateMission()
        {
            IsDuplicatingMission = true;
            if (IsLoadingContent) return;

            ThreadPool.QueueUserWorkItem(_ =>
            {
                if (IsLoadingContent)
                {
                    return;
                }
                IsLoadingContent = true;

                //Make sure the one being duplicated is fully up to date in the DB
                // Should already be in sync as we do the same thing when switching selected missions
                // But do one last safety sync just in case
                _matchService.UpdateMatch(SelectedMatchSetupViewModel.ToMatch(SelectedMatchSetupOrder, false));

                var selectedMatchSetupOrder = SelectedMatchSetupOrder; // Store a copy before the new mission is selected
                // The copy is created with the next order value, for example order 2 gives 3. It
                // is still appended at the end of QueuedMissions, and AssignQueuedMissionOrder
                // later rewrites Order from its list position.
                var queuedOrder = selectedMatchSetupOrder + 1;

                var newSelectedMatchSetupViewModel = SelectedMatchSetupViewModel.Clone();

                var newSelectedMatch = newSelectedMatchSetupViewModel.ToMatch(queuedOrder, true);

                // The new database id is assigned only after CreateMatch returns, and the created
                // time comes from the match entity that was sent, so the view model matches the
                // stored row.
                var matchId = _matchService.CreateMatch(newSelectedMatch);
                newSelectedMatchSetupViewModel.SelectedMission.AssignPropertyChanged();
                newSelectedMatchSetupViewModel.PropertyChanged += SelectedMatchSetupChanged;

                newSelectedMatchSetupViewModel.MatchId = matchId;
                newSelectedMatchSetupViewModel.CreatedDateTime = newSelectedMatch.Created;
                newSelectedMatchSetupViewModel.IsMatchComplete = false;

                // Our clone doesn't get subscriptions, they get lost during the clone/database transmission
                // So we re-add the subscriptions here
                newSelectedMatchSetupViewModel.SetupSubscriptions(ActiveLoadedMission);
                
                // The clone becomes the selection before it is queued, so AssignSelectedMatchSetup
                // below marks it as the selected item.
                SelectedMatchSetupViewModel = newSelectedMatchSetupViewModel;

                QueuedMissions.AddOnUi(SelectedMatchSetupViewModel);
                
                AssignQueuedMissionOrder();
                AssignSelectedMatchSetup(SelectedMatchSetupViewModel);

                // Both flags are cleared only after ordering and selection are done, and the
                // command refresh then re-evaluates buttons that depend on them.
                IsDuplicatingMission = false;
                IsLoadingContent = false;
                RelayCommand.FireCanExecuteChanged();
            });
        }

        /// <summary>
        /// Runs on the UI thread. Exactly the given setup is marked selected across queued and
        /// history missions, and in icon mode only the icon whose id matches the setup's game mode
        /// is marked.
        /// </summary>
        private void AssignSelectedMatchSetup(MatchSetupViewModel selectedMatchSetupViewModel)
        {
            UiThread.Invoke(() =>
            {
                // IsAssigningSelectedMatchSetups is raised only while the selection flags and
                // system information are being updated.
                IsAssigningSelectedMatchSetups = true;
                QueuedAndHistoryMissions.ForEach(x => x.IsSelected = x == selectedMatchSetupViewModel);
                if (UseIconMissionSelection) AvailableMissions.ForEach(x => x.IsSelected = selectedMatchSetupViewModel.SelectedMission.ToGameMode().Id == x.Id);
                AssignSystemInformation();
                IsAssigningSelectedMatchSetups = false;
                // Bit of a cheat because this gets set at the game mode level to push back into the database at the bottom of loading mission
                // However, we should be refreshing that to the database when we refresh so just call from here, but really this should be cleaned up
                SelectedMission.AssignPropertyChanged();

                //Need to update CanSwapTeams property since there's no property updated for actual vm due to lower level being set
                OnPropertyChanged(c => c.CanSwapTeams);
                RelayCommand.FireCanExecuteChanged();
            });
        }

        /// <summary>
        /// Does nothing without a selected session. Otherwise it reloads sessions, then fetches
        /// device details for online or unranked mode and loads them on the UI thread. Any other
        /// mode only gets the session reload.
        /// </summary>
        private async void Refresh()
        {
            if (SelectedSession != null)
            {
                LoadSessions(false);

                if (SelectedMatchSetupModeViewModel.IsOnline)
                {
                    var details = await WebApiService.GetFacilitySessionDetails(SelectedSession.FacilitySessionId, SelectedSession.DateTimeUtc, GetSessionModeOrDefault(SessionMode.Tcp));
                    await UiThread.Invoke(() => LoadSessionDevices(details, true));
                    
                }
                else if (SelectedMatchSetupModeViewModel.IsUnranked)
                {
                    var details = await WebApiService.GetUnrankedSessionDetails(SelectedSession.FacilitySessionId);
                    await UiThread.Invoke(() => LoadUnrankedSessionDevices(details, true));
                }
            }
        }

        /// <summary>
        /// Swaps the given setup with its neighbour, then rebuilds the first/last flags and order
        /// numbers. For example, moving index 2 up swaps it with index 1.
        /// </summary>
        private void MoveMissionPosition(MatchSetupViewModel matchSetupViewModel, bool moveUp)
        {
            if (!QueuedMissions.Any()) return;

            if (moveUp)
            {
                var currentIndex = QueuedMissions.IndexOf(matchSetupViewModel);
                // Moving the first item up, or the last item down, leaves the list unchanged.
                if (currentIndex == 0) return;

                var temp = QueuedMissions[currentIndex];
                QueuedMissions[currentIndex] = QueuedMissions[currentIndex - 1];
                QueuedMissions[currentIndex - 1] = temp;
            }
            else
            {
                var currentIndex = QueuedMissions.IndexOf(matchSetupViewModel);
                if (currentIndex == QueuedMissions.Count - 1) return;

                var temp = QueuedMissions[currentIndex];
                QueuedMissions[currentIndex] = QueuedMissions[currentIndex + 1];
                QueuedMissions[currentIndex + 1] = temp;
            }

            // Every flag is cleared before the new ends are marked, because the swap may have
            // moved the items that held them.
            foreach (var queuedMission in QueuedMissions)
            {
                queuedMission.IsFirstPosition = false;
                queuedMission.IsLastPosition = false;
            }

            QueuedMissions.First().IsFirstPosition = true;
            QueuedMissions.Last().IsLastPosition = true;

            AssignQueuedMissionOrder();
        }


        /// <summary>
        /// Gives each queued setup a fresh copy of the unassigned groups. The property
        /// notifications are raised by hand because the collection contents changed while the
        /// property reference stayed the same.
        /// </summary>
        private void AssignAvailableHostDeviceGroups()
        {
            UiThread.Invoke(() =>
            {
                // Make sure  all the MatchSetupViewModels have an up to date list of available host device groups
                QueuedMissions?.ForEach(x => x.ClearAndAddUnassignedHostDeviceGroupsClone(AvailableHostDeviceGroups));
                // In cases where we're already on this page, the SelectedMatch doesn't get hooked into the PropertyChanged event sub for the available groups. So refresh in case this is the case
                SelectedMatchSetupViewModel?.SelectedMission?.AssignPropertyChanged();

                //Needed since we updated the list without updating the actual property
                OnPropertyChanged(c => c.AvailableHostDeviceGroups);
                OnPropertyChanged(c => c.HasSelectedMission);
            });
        }

        /// <summary>
        /// A full refresh resets assignments on every queued setup that is neither active nor
        /// loaded. Otherwise only the selected setup is reset.
        /// </summary>
        private void ResetHostDeviceGroups(bool fullRefresh = false)
        {
            if (fullRefresh) QueuedMissions.Where(x => !x.IsMatchActive && !x.IsMatchLoaded).ForEach(x => x.ResetAssignments(AvailableHostDeviceGroups));
            else SelectedMatchSetupViewModel.ResetAssignments(AvailableHostDeviceGroups);
        }

        /// <summary>
        /// Deletes the match row, disposes the view model and removes it from the queue. The
        /// selection then moves to the item that took its index, or to the new last item.
        /// </summary>
        private void OnDeletedQueuedMission(MatchSetupViewModel deletedMission)
        {
            _matchService.DeleteMatch(deletedMission.MatchId);

            var index = QueuedMissions.IndexOf(deletedMission);
            
            // clear out any replicator assignments for this match
            deletedMission.Dispose();

            QueuedMissions.Remove(deletedMission);

            // set selected mission to next in line or if at the end, previous
            index = QueuedMissions.Count != index ? index : --index;
            SelectedMatchSetupViewModel = QueuedMissions.ElementAt(index);

            AssignSelectedMatchSetup(SelectedMatchSetupViewModel);
            AssignQueuedMissionOrder();
        }

        /// <summary>
        /// Swaps devices between the two teams using role names. Matching Players roles swap their
        /// devices only when exactly two exist.
        /// </summary>
        private void OnSwapTeams()
        {
            if (SelectedMission == null)
                return;

            var roles = SelectedMission.Teams.SelectMany(x => x.Roles).ToList();

            var playerRoles = roles
                .Where(x => x.Name == "Players")
                .ToList();

            if (playerRoles.Count() == 2)
                //Swap them
                playerRoles[0].SwapRoleHostDevices(playerRoles[1]);

            // These extra roles are handled only when there are more than two roles in total. Each
            // of them gives its first device to the Players role of the other team.
            if (roles.Count > 2)
            {
                var juggernautRole = roles.FirstOrDefault(x => x.Name == "Juggernaut");
                var juggernautDevice = juggernautRole?.HostDevices.FirstOrDefault();
                if (juggernautDevice != null)
                {
                    //Swap them
                    var targetRole = playerRoles.First(x => x.TeamNumber != juggernautRole.TeamNumber);

                    juggernautRole.RemoveHostDevice(juggernautDevice);
                    targetRole.AddHostDevice(juggernautDevice);
                }
    
                //Setto only has machine gunners
                var machineGunnerRoles = roles.Where(x => x.Name == "Machine Gunner Left" || x.Name == "Machine Gunner Right");
                if (machineGunnerRoles.Any())
                {
                    foreach (var machineGunnerRole in machineGunnerRoles)
                    {
                        var targetRole = playerRoles.First(x => x.TeamNumber != machineGunnerRole.TeamNumber);

                        var gunnerDevice = machineGunnerRole.HostDevices.FirstOrDefault();
                        if (gunnerDevice != null)
                        {
                            machineGunnerRole.RemoveHostDevice(gunnerDevice);
                            targetRole.AddHostDevice(gunnerDevice);
                        }
                    }
                }

                //Infiltration and berzerker has medics which would need to swapped if existing (only racks should have medics)
                var medicRoles = roles.Where(x => x.Name == "Medics").ToList();
                // Medic devices are swapped only when exactly two Medics roles exist; Count 2
                // already implies Any.
                if (medicRoles.Any() && medicRoles.Count() == 2)
                {
                    medicRoles[0].SwapRoleHostDevices(medicRoles[1]);
                }
            }
        }

        /// <summary>
        /// Flips the weapon check flag, then sends a ServerSetLobbyUsage command that carries the
        /// new value.
        /// </summary>
        private void ChangeWeaponTest()
        {
            IsWeaponCheckOn = !IsWeaponCheckOn;
            new ServerSetLobbyUsage(IsWeaponCheckOn).SendRepeated();
        }

        /// <summary>
        /// Runs on the UI thread and sets Order to the list index. For example, three items get
        /// orders 0, 1 and 2, with the first flag on index 0 and the last flag on index 2. The
        /// command refresh also runs when the queue is empty.
        /// </summary>
        private void AssignQueuedMissionOrder()
        {
            UiThread.Invoke(() =>
            {
                if (QueuedMissions.Any())
                {
                    for (var i = 0; i <= QueuedMissions.Count - 1; i++)
                    {
                        QueuedMissions[i].IsFirstPosition = i == 0;
                        QueuedMissions[i].IsLastPosition = i == QueuedMissions.Count - 1;

                        QueuedMissions[i].Order = i;
                    }
                }
                RelayCommand.FireCanExecuteChanged();
            });
        }

        /// <summary>
        /// Reacts only to changes from the play, match and target score pages.
        /// </summary>
        private void OnAlternateWindowChangedEventArgs(AlternateWindowChangedEventArgs args)
        {
            
            //Only update alternate windows if it really needs to be
            if (args.IcePageViewModel is PlayPageViewModel || args.IcePageViewModel is MatchPageViewModel || args.IcePageViewModel is TargetScorePageViewModel)
            {
                //Update the scoreboard if all alternate windows closed, other wise the windows should update themselves
                // since we can't really change what sub window has cached, best we can do is cause full refresh of cached window on window change
                if (!AlternateWindowHelper.HasOpenAlternateWindows)
                {
                    // When no alternate windows are open, the navigation targets this page if no
                    // match is loaded. Otherwise it targets the loaded match's standard page, or
                    // its target score page when there is no standard page.
                    var updateAlternateWindowOnPlayPage =
                        LoadedMatch == null ||
                        !IsMatchLoaded; //We only do the update if the current mission hasn't loaded, otherwise it is done from the match loaded topics

                    EventHub.Publish(new PageNavigationEventArgs(this,
                        updateAlternateWindowOnPlayPage ? this : LoadedMatch.MatchStandardPageViewModel ?? (IPageViewModel)LoadedMatch.TargetScorePageViewModel, PageNavigationFunction.UpdateAlternateWindow));
                }
                else
                {
                    // With windows open, they are updated directly and the navigation event names
                    // this page as both sender and target.
                    AlternateWindowHelper.Instance.UpdateAlternateWindows();

                    EventHub.Publish(new PageNavigationEventArgs(this, this,
                        PageNavigationFunction.UpdateAlternateWindow));
                }

                OnPropertyChanged(c => c.HasOpenAlternateWindows);
            }
        }

        /// <summary>
        /// Ignores events this page raised itself. The rest is handled on the UI thread, either as
        /// a full reload or as incremental changes.
        /// </summary>
        private void OnArmorySynchronizeOccurredEventArgs(ArmorySynchronizeOccurredEventArgs args)
        {
            if (args.Sender == this) return;
            UiThread.Invoke(() =>
            {
                if (args.FullRefreshNeeded)
                {
                    // After the reload, every queued setup that is not active or loaded gets its
                    // assignments reset against the new groups.
                    LoadArmoryDevices();
                    //run back to back to make sure DB is up to date
                    ResetHostDeviceGroups(true);
                }
                else
                {
                    // Copied to lists because devices that fail the filters are appended to the
                    // delete list below.
                    var groupsToDelete = args.GroupsToDelete.ToList();
                    var devicesToDelete = args.DevicesToDelete.ToList();

                    // Groups are added or updated before devices, because AddHostDevice drops a
                    // device whose group is not yet in the master list.
                    foreach (var group in args.GroupsToAddOrUpdate)
                    {
                        var masterGroup =
                            MasterArmoryHostDeviceGroups.FirstOrDefault(x => x.Id == group.Id);

                        if (masterGroup == null)
                        {
                            AddHostDeviceGroup(group);
                        }
                        else
                        {
                            UpdateHostDeviceGroup(masterGroup, group);
                        }
                    }

                    // Only host device types are processed. A device without a Zigbee or RS485
                    // address is queued for deletion, even if the event asked to add it.
                    foreach (var device in args.DevicesToAddOrUpdate.Where(x => x.DeviceType.IsHostDevice()))
                    {
                        if (!HostDeviceMatchesFilters(device))
                        {
                            devicesToDelete.Add(device.Id);
                        }
                        else
                        {
                            var masterHostDevice =
                                MasterArmoryHostDevices.FirstOrDefault(x => x.Id == device.Id);

                            if (masterHostDevice == null)
                            {
                                AddHostDevice(device);
                            }
                            else
                            {
                                UpdateHostDevice(masterHostDevice, device);
                            }
                        }
                    }

                    // Delete ids are matched against either the device Id or its BarracksId, and
                    // ids with no match are skipped.
                    var hostDevicesToRemove = devicesToDelete
                        .SelectIfNotNull(deviceId =>
                            MasterArmoryHostDevices.FirstOrDefault(x => x.Id == deviceId || x.BarracksId == deviceId)).ToList();
                    hostDevicesToRemove.ForEach(RemoveHostDevice);

                    // Groups are removed after devices, so each device is taken out of its group
                    // while the group is still in the master list.
                    var hostDeviceGroupsToRemove = groupsToDelete
                        .SelectIfNotNull(groupId =>
                            MasterArmoryHostDeviceGroups.FirstOrDefault(x =>
                                x.Id == groupId)).ToList();
                    hostDeviceGroupsToRemove.ForEach(RemoveHostDeviceGroup);

                    //Make sure anything related to updated components updates properly
                    UiThread.Invoke(() =>
                    {
                        SelectedMatchSetupViewModel?.SelectedMission?.AssignPropertyChanged();
                    });
                }
            });
            
        }

        /// <summary>
        /// A group id that is already present is ignored. A new group starts with no devices and is
        /// added to the master list and to each queued and history mission.
        /// </summary>
        private void AddHostDeviceGroup(ArmoryDeviceGroup armoryDeviceGroup)
        {
            if (MasterArmoryHostDeviceGroups.Any(x => x.Id == armoryDeviceGroup.Id)) return;
            var hostDeviceGroup = new HostDeviceGroupViewModel(armoryDeviceGroup, new List<HostDeviceViewModel>());

            MasterArmoryHostDeviceGroups.Add(hostDeviceGroup);

            QueuedAndHistoryMissions.ForEach(x => x.AddHostDeviceGroup(hostDeviceGroup));
        }

        /// <summary>
        /// A device whose group is not in the master list is dropped without effect. Otherwise it
        /// joins that group and takes on the group's details before being passed to each mission.
        /// </summary>
        private void AddHostDevice(ArmoryDevice armoryDevice)
        {
            var hostDeviceGroup =
                MasterArmoryHostDeviceGroups.FirstOrDefault(x => x.Id == armoryDevice.ArmoryDeviceGroupId);

            if (hostDeviceGroup == null) return;

            var hostDevice = new HostDeviceViewModel(armoryDevice);
            hostDeviceGroup.HostDevices.Add(hostDevice);

            hostDevice.UpdateGroupDetails(hostDeviceGroup);

            QueuedAndHistoryMissions.ForEach(x => x.AddHostDevice(hostDevice));
        }

        /// <summary>
        /// Returns early when either argument is null. Otherwise the master group is updated in
        /// place and each mission updates or adds it.
        /// </summary>
        private void UpdateHostDeviceGroup(HostDeviceGroupViewModel masterHostDeviceGroup,
            ArmoryDeviceGroup armoryDeviceGroup)
        {
            if (armoryDeviceGroup == null || masterHostDeviceGroup == null) return;

            masterHostDeviceGroup.UpdateDetails(armoryDeviceGroup);

            QueuedAndHistoryMissions.ForEach(x => x.UpdateOrAddGroup(masterHostDeviceGroup));
        }

        /// <summary>
        /// The device is moved to its new group first, so that UpdateDetails and the mission
        /// updates see the correct group.
        /// </summary>
        public void UpdateHostDevice(HostDeviceViewModel masterHostDevice,
            ArmoryDevice armoryDevice)
        {
            SwapHostDeviceIntoNewGroup(masterHostDevice, armoryDevice.ArmoryDeviceGroupId);

            masterHostDevice.UpdateDetails(armoryDevice, true);

            QueuedAndHistoryMissions.ForEach(x => x.UpdateOrAddHostDevice(armoryDevice));
        }

        /// <summary>
        /// Both the current and the new group must be in the master list, because First throws if
        /// either is missing. When the group id is unchanged, nothing happens.
        /// </summary>
        public void SwapHostDeviceIntoNewGroup(HostDeviceViewModel hostDevice, Guid newHostDeviceGroupId)
        {
            //the HostDevice is in the wrong group move it
            if (hostDevice.ArmoryDeviceGroupId != newHostDeviceGroupId)
            {
                var masterHostDeviceGroupToRemoveFrom =
                    MasterArmoryHostDeviceGroups.First(x => x.Id == hostDevice.ArmoryDeviceGroupId);
                var masterHostDeviceGroupToAddTo =
                    MasterArmoryHostDeviceGroups.First(x => x.Id == newHostDeviceGroupId);

                masterHostDeviceGroupToRemoveFrom.HostDevices.Remove(hostDevice);
                masterHostDeviceGroupToAddTo.HostDevices.Add(hostDevice);
                hostDevice.UpdateGroupDetails(
                    masterHostDeviceGroupToAddTo);
            }
        }

        /// <summary>
        /// Null is ignored. The owning group is found by containment rather than by id, and
        /// missions drop the device by its Id.
        /// </summary>
        private void RemoveHostDevice(HostDeviceViewModel hostDevice)
        {
            if(hostDevice == null) return;

            var hostDeviceGroup =
                MasterArmoryHostDeviceGroups.FirstOrDefault(x => x.HostDevices.Contains(hostDevice));

            hostDeviceGroup?.HostDevices.Remove(hostDevice);

            QueuedAndHistoryMissions.ForEach(x => x.RemoveHostDevice(hostDevice.Id));
        }

        /// <summary>
        /// Removes the group from the master list and from each mission by id. Null is ignored.
        /// </summary>
        private void RemoveHostDeviceGroup(HostDeviceGroupViewModel group)
        {
            if(group == null) return;

            MasterArmoryHostDeviceGroups.Remove(group);

            QueuedAndHistoryMissions.ForEach(x => x.RemoveGroup(group.Id));
        }

        /// <summary>
        /// A device passes when either address is non-empty. A null device leaves both checks null,
        /// so it fails.
        /// </summary>
        private bool HostDeviceMatchesFilters(ArmoryDevice device)
        {
            //Has to have an address
            return !string.IsNullOrEmpty(device?.ZigbeeAddress) || !string.IsNullOrEmpty(device?.Rs485Address);
        }

        /// <summary>
        /// Saves the selected setup under the current SelectedMatchSetupOrder; nothing happens when
        /// no setup is selected.
        /// </summary>
        private void SaveDirtyMission()
        {
            SelectedMatchSetupViewModel?.SaveDirtyMission(SelectedMatchSetupOrder);
        }
        #endregion

        
        /// <summary>
        /// A default mission may be created only when nothing is queued on this page or in the
        /// worker thread's list, and a session is present. A null worker list counts as empty.
        /// </summary>
        private bool CanCreateDefaultMission(List<Match> workerThreadQueuedMatches)
        {
            if (QueuedMissions.Any() || (workerThreadQueuedMatches != null && workerThreadQueuedMatches.Any()))
                return false;
            if (IsMissingSession) return false;
            return true;
        }

        /// <summary>
        /// Clears the queued missions first, then clears the mission history.
        /// </summary>
        private void ClearMissionsAndHistory()
        {
            ClearQueuedMissions();
            MissionHistory.ClearOnUi();
        }


    }
}
