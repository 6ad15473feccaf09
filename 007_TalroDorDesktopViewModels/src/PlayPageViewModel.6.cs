/*
 * These are the play page view model's shared match handlers. They react to property changes
 * raised by queued match setups and mission tiles, keep the selected, loaded and last completed
 * match in step, and re-raise the page's derived flags so bindings refresh. Finished matches move
 * from the queue into history, and a running win/loss tally changes for matches with exactly two
 * named teams. The live-load part lists devices that can join a match in progress, then loads the
 * chosen one into a free slot, polls until it is loaded or cancelled, and attaches it to its team
 * and role.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using TalroDor.Common;
using TalroDor.Common.Enums;
using TalroDor.Data;
using TalroDor.Desktop.ViewModels.Helpers;
using TalroDor.Desktop.ViewModels.Interfaces;
using TalroDor.Web.Data;
using TalroDor.Web.Data.Models;
using TalroDor.Web.Data.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using PelbeNo.Web.Common.Helpers;
using PelbeNo.Windows.Enums;
using PelbeNo.Windows.Extensions;
using PelbeNo.Windows.Utility;
using PelbeNo.Windows.ViewModels;
using System.ComponentModel;
using System.Linq.Expressions;
using TalroDor.Desktop.ViewModels.Extensions;
using Match = TalroDor.Data.Match;

namespace TalroDor.Desktop.ViewModels
{
    public partial class PlayPageViewModel : IcePageViewModel<PlayPageViewModel>, IPlayPage
    {
        #region Common

        /// <summary>
        /// Reads the current system information and pushes its extra device load count into the
        /// selected setup's context. It then hands the whole object to every queued and history
        /// mission.
        /// </summary>
        private void AssignSystemInformation()
        {
            var systemInformation = _systemInformationService.GetSystemInformation();

            // When no setup is selected or it has no context, only the mission list is updated.
            if (SelectedMatchSetupViewModel?.MatchSetupPageViewModelContext != null)
            {
                SelectedMatchSetupViewModel.MatchSetupPageViewModelContext.AdditionalHostDevicesPerRole = systemInformation.ExtraDeviceLoadCount;
            }
            QueuedAndHistoryMissions.ForEach(x => x.UpdateSystemInformationSettings(systemInformation));
        }

        /// <summary>
        /// Only IsHovered changes matter here. The sender is cast directly, so this handler must
        /// only be attached to GameModeViewModel instances.
        /// </summary>
        private void MissionViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == GetPropertyName<GameModeViewModel>(c => c.IsHovered))
            {
                HoveredMission = (GameModeViewModel)sender;
            }
        }

        /// <summary>
        /// Single handler for property changes raised by each MatchSetupViewModel. Each branch
        /// compares against one property name, so each event runs at most one branch.
        /// </summary>
        private void SelectedMatchSetupChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == GetPropertyName<MatchSetupViewModel>(c => c.IsSelected))
            {
                var missionViewModel = (MatchSetupViewModel)sender;
                // On becoming selected, the outgoing selection is saved through the match service
                // before it is replaced, unless that match has completed. A failed save is ignored
                // so the switch still happens.
                if (missionViewModel.IsSelected)
                {
                    missionViewModel.SelectedMission.ReloadUnassignedHostDeviceGroups();
                    if (SelectedMatchSetupViewModel?.SelectedMission != null && !SelectedMatchSetupViewModel.HasCompleted)
                    {
                        try
                        {
                            _matchService.UpdateMatch(SelectedMatchSetupViewModel.ToMatch(SelectedMatchSetupOrder), true);
                        }
                        catch (Exception) { }
                    }
                    // The order matters here: the old setup is saved first, then the new one is
                    // stored and assigned.
                    SelectedMatchSetupViewModel = missionViewModel;
                    AssignSelectedMatchSetup(SelectedMatchSetupViewModel);
                }
                else if (!IsAssigningSelectedMatchSetups)
                {
                    // A deselection outside a bulk assignment is undone if nothing in queue or
                    // history would stay selected. For example, clicking the only selected item
                    // sets it back to true, which re-enters this handler through the selected
                    // branch.
                    var isSelected = QueuedAndHistoryMissions.Any(x => x.IsSelected);
                    if (!isSelected) missionViewModel.IsSelected = true;
                }
            }
            if (e.PropertyName == GetPropertyName<MatchSetupViewModel>(c => c.IsLoadingMatch))
            {
                // IsLoadingMatch feeds many of the page's computed flags, so each dependent
                // property is raised for the view.
                OnPropertyChanged(c => c.IsLoadingMatch);
                OnPropertyChanged(c => c.CanEdit);
                OnPropertyChanged(c => c.IsEnabled);
                OnPropertyChanged(c => c.CanAssignSession);
                OnPropertyChanged(c => c.CanChangeMission);
                OnPropertyChanged(c => c.CanChangeMode);
                OnPropertyChanged(c => c.CanSwapTeams);
                OnPropertyChanged(c => c.ShowLoadButtonErrorMessage);
                OnPropertyChanged(c => c.IsMissionLoadedOrComplete);
            }
            if (e.PropertyName == GetPropertyName<MatchSetupViewModel>(c => c.IsMatchLoaded))
            {
                // The sender becomes the loaded match. If no match has completed yet,
                // LastCompletedMatch falls back to the sender's own standard page.
                LoadedMatch = (MatchSetupViewModel)sender;
                IsMatchLoaded = LoadedMatch.IsMatchLoaded;
                if (LastCompletedMatch == null) LastCompletedMatch = ((MatchSetupViewModel)sender).MatchStandardPageViewModel;

                if (LastCompletedMatch != null)
                {
                    // When loaded, the last completed page previews the selected setup's mission
                    // as next and receives the new player equipment. When unloaded, the preview is
                    // cleared. Its status is forced to refresh either way.
                    if (IsMatchLoaded)
                    {
                        LastCompletedMatch.AssignNextMission(SelectedMatchSetupViewModel.SelectedMission);
                        LastCompletedMatch.AssignNewPlayerEquipment(LoadedMatch);
                    }
                    else
                    {
                        LastCompletedMatch.ClearNextMission();                                
                    }
                    LastCompletedMatch.ForceUpdateStatus();
                }
                OnPropertyChanged(c => c.CanChangeMission);
                OnPropertyChanged(c => c.IsMissionLoadedOrComplete);
            }
            if (e.PropertyName == GetPropertyName<MatchSetupViewModel>(c => c.IsMatchComplete))
            {
                var match = (MatchSetupViewModel)sender;
                // Only a change to complete triggers OnMatchComplete. A change back to incomplete
                // just refreshes the flags.
                if (match.IsMatchComplete) OnMatchComplete(match);
                OnPropertyChanged(c => c.CanSwapTeams);
                OnPropertyChanged(c => c.IsMissionLoadedOrComplete);
            }
            if (e.PropertyName == GetPropertyName<MatchSetupViewModel>(c => c.IsMatchActive))
            {
                OnPropertyChanged(c => c.CanChangeMission);
            }

            if (e.PropertyName == GetPropertyName<MatchSetupViewModel>(c => c.DeviceErrorCount))
            {
                // Any positive count sets the page-wide error flag. The flag reflects whichever
                // setup raised the change last.
                HasDeviceError = ((MatchSetupViewModel)sender).DeviceErrorCount > 0;
            }
            if (e.PropertyName == GetPropertyName<MatchSetupViewModel>(x => x.CanCreateOrCancelMatch))
            {
                var matchViewModel = sender as MatchSetupViewModel;
                // Video playback is stopped only when the sending setup is a MatchSetupViewModel
                // that can now create or cancel a match.
                if (matchViewModel == null || !matchViewModel.CanCreateOrCancelMatch) return;
                TogglePlayingVideo(false);
            }
        }

        private void SwapQueuedMissionToMissionHistory(MatchSetupViewModel match)
        {
            // Both lists are bound to the view, so they are changed on the UI thread.
            UiThread.Invoke(() =>
            {
                QueuedMissions.Remove(match);
                // Online mode keeps every played match. Offline mode keeps at most five.
                if (SelectedMatchSetupModeViewModel.IsOnline)
                {
                    MissionHistory.Add(match);
                }
                else
                {
                    //if mission history has 5 or more, remove top one, cleanup, then add new mission
                    if (MissionHistory.Count >= 5)
                    {
                        // Index 0 is the oldest entry. With five entries, one is removed and
                        // disposed before the add, so the count stays at five.
                        var oldestMission = MissionHistory[0];
                        MissionHistory.RemoveAt(0);
                        oldestMission.Dispose();
                    }
                    MissionHistory.Add(match);
                }
                // The remaining queue is renumbered, and the played count and time displays are
                // refreshed.
                AssignQueuedMissionOrder();
                OnPropertyChanged(c => c.MissionsPlayedDisplay);
                OnPropertyChanged(c => c.MissionsPlayedTimeDisplay);
            });
        }

        private void OnMatchComplete(MatchSetupViewModel completedMatch)
        {
            // With rules, the completed setup's standard page becomes LastCompletedMatch. Its
            // next-mission preview is cleared and its players are sorted before the tally is
            // updated.
            if (HasRules)
            {
                LastCompletedMatch = completedMatch.MatchStandardPageViewModel;
                LastCompletedMatch?.ClearNextMission();
                LastCompletedMatch?.SortPlayers();

                AssignWinLossDelta(LastCompletedMatch);
            }
            // The move to history happens whether or not rules apply.
            SwapQueuedMissionToMissionHistory(completedMatch);
        }
        
        /// <summary>
        /// Adjusts the tally only for ranked matches with exactly two named teams. If every team
        /// won or none did, nothing changes. Otherwise the named team with the lowest TeamColor
        /// counts as the home side. If it won, the tally goes up by one, for example from 0 to 1;
        /// if it lost, it goes down by one.
        /// </summary>
        private void AssignWinLossDelta(MatchStandardPageViewModel completedMatch)
        {
            //if match and is ranked and only two teams
            if (completedMatch != null && completedMatch.IsRanked  && completedMatch.Teams.Count(x => x.DisplayType == GameModeTeamDisplayType.NamedTeam) == 2)
            {
                if (completedMatch.Teams.All(x => x.Winner) || completedMatch.Teams.All(x => !x.Winner)) return;
                var myTeam = completedMatch.Teams.Where(x => x.DisplayType == GameModeTeamDisplayType.NamedTeam).OrderBy(x => x.TeamColor).First();
                if (myTeam.Winner) WinLossDelta++;
                else WinLossDelta--;
            }
        }

        /// <summary>
        /// Same rule for the stored Match model, without the ranked check, ordering the named teams
        /// by Color.
        /// </summary>
        private void AssignWinLossDelta(Match completedMatch)
        {
            if (completedMatch != null && completedMatch.MatchTeams.Count(x => x.DisplayType == GameModeTeamDisplayType.NamedTeam) == 2)
            {
                if (completedMatch.MatchTeams.All(x => x.Winner) || completedMatch.MatchTeams.All(x => !x.Winner)) return;
                var myTeam = completedMatch.MatchTeams.Where(x => x.DisplayType == GameModeTeamDisplayType.NamedTeam).OrderBy(x => x.Color).First();
                if (myTeam.Winner) WinLossDelta++;
                else WinLossDelta--;
            }
        }

        protected override bool CanChangePageToMainMenu()
        {
            // Leaving for the main menu also requires the page to be enabled and no match to be
            // loaded.
            return base.CanChangePageToMainMenu() && IsEnabled && !IsMatchLoaded;
        }

        #endregion

        #region LiveLoad and Swap Player

        /// <summary>
        /// Rebuilds AvailableHostDevicesNotInGame for the selected live role. The source depends on
        /// the setup mode, and devices whose Zigbee address is already in the match are always left
        /// out.
        /// </summary>
        private async void LoadLiveAvailablePlayers()
        {
            if (SelectedMatchSetupViewModel == null || !IsLiveLoadEnabled) return;
            // These are the free live-load slots for the selected role. With none, the list is
            // emptied and the error message properties are raised instead.
            var availableRoleIds = SelectedMatchSetupViewModel.MatchSetupPageViewModelContext.AvailableLiveLoadIndexes.Where(x => x.RoleId == SelectedLivePlayerAssignmentRole.Id);
            var compatibleDeviceTypes = SelectedMatchSetupViewModel.MatchSetupPageViewModelContext.LiveLoadableDeviceTypes;

            if (!availableRoleIds.Any())
            {
                AvailableHostDevicesNotInGame.Clear();
                OnPropertyChanged(c => c.DisplayLiveLoadErrorMessage);
                OnPropertyChanged(c => c.LiveLoadErrorMessage);
                return;
            }

            // The loading flag stays set across the awaited web calls.
            LoadingAvailableLivePlayers = true;

            if (SelectedMatchSetupMode == MatchSetupMode.Ranked)
            {
                // Ranked mode reads the session's details at its scheduled time, with the session
                // mode defaulting to Team. It turns each team's reservations into host devices,
                // flattens them, and keeps only device types the live role accepts.
                var details = await WebApiService.GetFacilitySessionDetails(SelectedSession.FacilitySessionId, SelectedSession.DateTimeUtc, GetSessionModeOrDefault(SessionMode.Team));
                var facilitySessionTeams = details.GetTeams(true).ToList();

                var availableLivePlayers = facilitySessionTeams
                    .Select(team => new HostDeviceGroupViewModel(team, team.Reservations.Select(r => r.ToHostDevice(team))))
                    .SelectMany(x => x.HostDevices).Where(x => SelectedMatchSetupViewModel.TeamHostDevices.All(t => t.ZigbeeAddress != x.ZigbeeAddress));

                AvailableHostDevicesNotInGame.ClearAndAddRange(availableLivePlayers.Where(x => compatibleDeviceTypes.Contains(x.DeviceType)));

            }
            else if (SelectedMatchSetupMode == MatchSetupMode.Unranked)
            {
                try
                {
                    // Unranked mode uses the unranked session details in the same way. A failure
                    // is reported by mail and to the error service, and the list keeps its
                    // previous contents.
                    var details = await WebApiService.GetUnrankedSessionDetails(SelectedSession.FacilitySessionId);

                    var unrankedSessionTeams = details.GetTeams(true).ToList();
                    var availableLivePlayers = unrankedSessionTeams
                        .Select(team => new HostDeviceGroupViewModel(team, team.Reservations.Select(r => r.ToHostDevice(team))))
                        .SelectMany(x => x.HostDevices).Where(x => SelectedMatchSetupViewModel.TeamHostDevices.All(t => t.ZigbeeAddress != x.ZigbeeAddress));

                    AvailableHostDevicesNotInGame.ClearAndAddRange(availableLivePlayers.Where(x => compatibleDeviceTypes.Contains(x.DeviceType)));
                }
                catch (Exception e)
                {
                    SmtpHelper.InstanceSmtp.SendExceptionWithMoreInformation(
                        $"UnrankedSessionDetails not found {SelectedSession.FacilitySessionId}", e,
                        "error@maker.example", $"iCE API - LiveLoadAvailablePlayers unranked exception");
                    TalroDor.Web.Data.Client.ErrorService.Instance.SendException(e, null, $"LiveLoadAvailablePlayers unranked exception - UnrankedSessionDetails not found {SelectedSession.FacilitySessionId}");
                }
            }
            else
            {
                // Other modes draw from the whole armory instead of a web session.
                AvailableHostDevicesNotInGame.ClearAndAddRange(
                    MasterArmoryHostDevices.Where(x => compatibleDeviceTypes.Contains(x.DeviceType) && //Only devices that match type that the Live Role allows play in, 
                    SelectedMatchSetupViewModel.TeamHostDevices.All(t => t.ZigbeeAddress != x.ZigbeeAddress)));  //and the device is not already in the game.
            }
            // Reached after every branch, including a caught unranked failure.
            LoadingAvailableLivePlayers = false;
        }

        /// <summary>
        /// Loads SelectedLiveLoadHostDevice into the match. It blocks in a polling loop, and
        /// changes to bound lists go through the OnUi helpers.
        /// </summary>
        private void LiveLoadThread(DoWorkEventArgs args)
        {
            try
            {
                if (SelectedLiveLoadHostDevice == null) return;
                var availableRoleIds = SelectedMatchSetupViewModel.MatchSetupPageViewModelContext.AvailableLiveLoadIndexes.Where(x => x.RoleId == SelectedLivePlayerAssignmentRole.Id);
                // Picks the slot whose lowest available gun id is smallest. For example, slots
                // with guns {7,3} and {5} yield the first slot, and the next line then assigns gun
                // 3.
                var availableLiveLoadIndex = availableRoleIds.OrderBy(x => x.AvailableGunIds.OrderBy(g => g).First()).First();

                availableLiveLoadIndex.PlayerName = SelectedLiveLoadHostDevice.PlayerName;
                SelectedLiveLoadHostDevice.GunId = availableLiveLoadIndex.AvailableGunIds.OrderBy(x => x).First();
                SelectedLiveLoadHostDevice.Role = SelectedLivePlayerAssignmentRole;
                // Both cancel flags are reset so an earlier cancel does not end this load at once.
                SelectedMatchSetupViewModel.CancelSwapPlayer = false;
                SelectedMatchSetupViewModel.CancelLiveLoad = false;
                // The requestor is disposed as soon as the request has been made.
                using (var requestor = new TalroDor.Desktop.ViewModels.Helpers.DeviceRequestor(SelectedLiveLoadHostDevice, SelectedMatchSetupViewModel.MatchSetupPageViewModelContext))
                {
                    requestor.Request();
                }

                // Shooter slave devices get their modes before damage is applied. After that they
                // take the host's gun id and slot index.
                foreach (var slaveDevice in SelectedLiveLoadHostDevice.SlaveDevices.Where(x=>x.IsShooter))
                {
                    slaveDevice.AddDeviceModes();
                }
                SelectedLiveLoadHostDevice.UpdateDamage(SelectedMatchSetupViewModel.MatchStandardPageViewModel.FriendlyFire, false);

                foreach (var slaveDevice in SelectedLiveLoadHostDevice.SlaveDevices.Where(x=>x.IsShooter))
                {
                    slaveDevice.GunId = SelectedLiveLoadHostDevice.GunId;
                    slaveDevice.Index = availableLiveLoadIndex.Index;
                }
                SelectedLiveLoadHostDevice.Index = availableLiveLoadIndex.Index;

                SelectedMatchSetupViewModel.MatchSetupPageViewModelContext.ReloadDevice(SelectedLiveLoadHostDevice);
                SelectedMatchSetupViewModel.SetupGunOutputMode(SelectedLiveLoadHostDevice);
                // In an active match, only the remaining time is loaded. For example, 600000 ms
                // total with 120 s elapsed gives an override of 480000.
                if (SelectedMatchSetupViewModel.MatchStandardPageViewModel.IsMatchActive) SelectedMatchSetupViewModel.MatchSetupPageViewModelContext.MatchDurationMillisecondOverride = (int)SelectedMatchSetupViewModel.MatchStandardPageViewModel.TotalMatchDurationMilliseconds - (SelectedMatchSetupViewModel.MatchStandardPageViewModel.TotalElapsedSeconds * 1000);
                SelectedLiveLoadHostDevice.BuildForLiveLoadAndExecute(SelectedMatchSetupViewModel.MatchSetupPageViewModelContext, SelectedMatchSetupViewModel.MatchStandardPageViewModel.IsMatchActive);

                // Checks every 10 ms until the device reports Loaded or LoadedNotReady, or
                // CancelLiveLoad is set.
                while (!SelectedMatchSetupViewModel.CancelLiveLoad && (SelectedLiveLoadHostDevice.Status != HostDeviceLoadingStatus.Loaded && SelectedLiveLoadHostDevice.Status != HostDeviceLoadingStatus.LoadedNotReady))
                {
                    System.Threading.Thread.Sleep(10);
                }

                // Only a successful load uses up the slot and attaches the device to the team, the
                // role and the view. After a cancel, none of this happens.
                if (SelectedLiveLoadHostDevice.Status == HostDeviceLoadingStatus.Loaded || SelectedLiveLoadHostDevice.Status == HostDeviceLoadingStatus.LoadedNotReady)
                {
                    SelectedMatchSetupViewModel.MatchSetupPageViewModelContext.AvailableLiveLoadIndexes.Remove(availableLiveLoadIndex);

                    var team = SelectedMatchSetupViewModel.MatchStandardPageViewModel.Teams.FirstOrDefault(x => x.TeamNumber == SelectedLivePlayerAssignmentRole.TeamNumber);
                    team?.Add(new MatchHostDeviceViewModel(SelectedLiveLoadHostDevice, team, SelectedMatchSetupViewModel.GameModeType, SelectedMatchSetupViewModel.WinningMode));

                    AvailableHostDevicesNotInGame.RemoveOnUi(SelectedLiveLoadHostDevice);
                    SelectedLivePlayerAssignmentRole.AddHostDevice(SelectedLiveLoadHostDevice);
                    // A device joining a running match is marked Reloaded; otherwise it is marked
                    // Ready.
                    SelectedLiveLoadHostDevice.DeviceConnectionStatus = SelectedMatchSetupViewModel.MatchStandardPageViewModel.IsMatchActive ? DeviceConnectionStatus.Reloaded : DeviceConnectionStatus.Ready;

                    //remove HostDeviceViewModel from SelectedMissionViewModel Equipment Assignment
                    SelectedMatchSetupViewModel.SelectedMission.UnassignedHostDeviceGroups.ForEach(x=>x.HostDevices.RemoveAllOnUi(y => y.ZigbeeAddress == SelectedLiveLoadHostDevice.ZigbeeAddress));
                    
                    LivePlayerAssignmentPopupOpen = false;
                    IsLiveLoading = false;
                }
            }
            finally
            {
                // When the worker has been cancelled, a stop-game command is sent to the device's
                // Zigbee address.
                if(args.Cancel)
                {
                    new ServerStopGame(SelectedLiveLoadHostDevice.ZigbeeAddress).Send();
                }
            }
        }

        /// <summary>
        /// Opens the swap popup for the given player. It lists armory devices of the same type as
        /// the one being replaced, excluding any already in the match.
        /// </summary>
        private void OpenSwapEquipmentPopup(HostDeviceViewModel selectedHostDeviceViewModel)
        {
            SelectedSwapEquipmentPlayer = selectedHostDeviceViewModel;
            ShowSwapEquipmentPopup = true;
            AvailableLiveMissionGearSwapDevices.ClearAndAddRange
                (MasterArmoryHostDevices.Where(x => x.DeviceType == selectedHostDeviceViewModel.DeviceType && //Only devices that match type that the device being replaced, 
                                                             SelectedMatchSetupViewModel.TeamHostDevices.All(usedDevice => usedDevice.ZigbeeAddress != x.ZigbeeAddress)));  //and the device is not already in the game.
        }

        #endregion
    }
}
