/*
 * Connects the play page's commands to view-model operations. Each Do_ method casts its command
 * parameter to the expected view-model type and forwards it, and each CanDo_ method decides
 * whether the command is enabled, most of them only when IsLoadingMatch is false. Gear swapping
 * runs on a background worker: SwapLiveMissionGear starts it, and SwapGearThread swaps the gear
 * and waits for the device to load. Once the device loads, the thread sends stop and
 * game-information commands to the old device and publishes a swap event. If the device does not
 * load, the finally block restores the old gear and status.
 */
using TalroDor.Data;
using TalroDor.Desktop.ViewModels.EventArguments;
using TalroDor.Desktop.ViewModels.Helpers;
using TalroDor.Web.Data;
using TalroDor.Web.Data.Client;
using TalroDor.Web.Data.Models;
using TalroDor.Web.Data.TransferModels;
using System;
using System.Collections.Concurrent;
using PelbeNo.IO.Ports.Zigbee;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using System.ComponentModel;
using TalroDor.Mobile.Common;
using PelbeNo.Common.Helpers;
using PelbeNo.Web.Common.Helpers;
using PelbeNo.Common.Enums;
using System.Threading;
using System.Windows.Threading;
using Object = System.Object;

namespace TalroDor.Desktop.ViewModels
{
    public partial class PlayPageViewModel : IcePageViewModel<PlayPageViewModel>, IPlayPage
    {
        #region Missions
        /// <summary>
        /// Static, so every instance of the page shares this one lock object.
        /// </summary>
        private static readonly Object QueuedMissionsLock=new Object();
        #endregion Missions

        #region Mission History
        private static readonly Object MissionHistoryLock=new Object();
        #endregion Mission History

        #region Commands
        private async System.Threading.Tasks.Task Do_OnSelectSelectSession(object p)
        {
            // A null parameter casts to null, and a parameter of any other type throws an
            // InvalidCastException here.
            await OnSelectSession((FacilitySessionViewModel)p);
        }

        private bool CanDo_OnSelectSelectSession(object p)
        {
            return !IsLoadingMatch;
        }

        #region OnMoveUpQueuedPlayer
        private void Do_OnMoveUpQueuedMission(object p)
        {
            MoveMissionPosition((MatchSetupViewModel)p, true);
        }

        private bool CanDo_OnMoveUpQueuedMission(object p)
        {
            // A null parameter disables the command, and a mission already at the first position
            // cannot move up.
            return p != null && !((MatchSetupViewModel)p).IsFirstPosition && !IsLoadingMatch;
        }
        #endregion OnMoveUpQueuedPlayer

        #region OnMoveDownQueuedPlayer
        private void Do_OnMoveDownQueuedMission(object p)
        {
            MoveMissionPosition((MatchSetupViewModel)p, false);
        }

        private bool CanDo_OnMoveDownQueuedMission(object p)
        {
            // Mirrors the move-up check: a mission already at the last position cannot move down.
            return p != null && !((MatchSetupViewModel)p).IsLastPosition && !IsLoadingMatch;
        }
        #endregion OnMoveDownQueuedPlayer
        
        private void Do_OnDeletedQueuedMission(object p)
        {
            OnDeletedQueuedMission((MatchSetupViewModel)p);
        }

        private bool CanDo_OnDeletedQueuedMission(object p)
        {
            // Deleting is enabled only while more than one mission is queued, so this command
            // cannot remove the last queued mission.
            return !IsLoadingMatch && QueuedMissions.Count>1;
        }

        #region OnAddMission
        private void Do_OnAddMission(object p)
        {
            AddMission();
        }

        private bool CanDo_OnAddMission(object p)
        {
            // Adding is blocked while an add or duplicate is already running or while no session
            // is available.
            return !IsLoadingMatch && !IsAddingMission && !IsDuplicatingMission && !IsMissingSession;
        }
        #endregion
        

        #region OnDuplicateMissionAdd
        private void Do_OnDuplicateMissionAdd(object p)
        {
            DuplicateMission();
        }

        private bool CanDo_OnDuplicateMissionAdd(object p)
        {
            // Uses the same guards as adding, so an add and a duplicate cannot overlap.
            return !IsLoadingMatch && !IsAddingMission && !IsDuplicatingMission && !IsMissingSession;
        }
        #endregion OnDuplicateMissionAdd

        #region OnRefresh
        private void Do_OnRefreshMissions(object p)
        {
            // Refresh runs on a thread-pool thread rather than the command's calling thread, and
            // the work item's state argument is ignored.
            System.Threading.ThreadPool.QueueUserWorkItem(x => Refresh());
        }

        private bool CanDo_OnRefreshMissions(object p)
        {
            // Refreshing is also blocked while sessions are still loading.
            return !LoadingSessions && !IsLoadingMatch;
        }
        #endregion OnRefresh
        
        private bool CanDo_OnSwapTeams(object arg)
        {
            return !IsLoadingMatch;
        }

        private void Do_OnSwapTeams(object arg)
        {
            OnSwapTeams();
        }

        private bool CanDo_OnChangeWeaponTest(object arg)
        {
            // The weapon test is enabled under the same condition as swapping teams.
            return CanSwapTeams;
        }

        private void Do_OnChangeWeaponTest(object arg)
        {
            ChangeWeaponTest();
        }
        
        private bool CanDo_OnTogglePrimaryScreenSaver(object arg)
        {
            return !IsLoadingMatch;
        }

        #region OnAutoAssignEquipment
        private bool CanDo_OnAutoAssignEquipment(object x)
        {
            return CanAutoAssign();
        }

        #endregion OnAutoAssignEquipment

        #region OnReset
        private void Do_OnReset(object x)
        {
            Reset();
        }

        private bool CanDo_OnReset(object x)
        {
            return CanReset();
        }
        #endregion OnReset

        #region OnUnSelectAllHostDevices
        private void Do_OnUnSelectAllHostDevices(object x)
        {
            UnSelectAllSelectedHostDevices();
        }
        #endregion OnUnSelectAllHostDevices

        #region OnFindDevices
        private void Do_OnFindDevices(object x)
        {
            FindDevices();
        }

        private bool CanDo_OnFindDevices(object x)
        {
            return CanFindDevices();
        }
        #endregion OnFindDevices

        #region OnAssignLivePlayer

        private void Do_OnAssignLivePlayer(object x)
        {
            AssignLivePlayer((HostDeviceViewModel)x);
        }

        #endregion OnAssignLivePlayer

        #region OnHostDeviceSelected
        private void Do_OnHostDeviceSelected(object x)
        {
            HostDeviceSelected((HostDeviceViewModel) x);
        }
        #endregion OnHostDeviceSelected

        #region OnLivePlayerTeamRoleChange
        // ReSharper disable once IdentifierTypo
        private void Do_OnLivePlayerTeamRoleChange(object x)
        {
            // Stores the clicked role as the role used for live player assignment.
            SelectedLivePlayerAssignmentRole = (GameModeTeamRoleViewModel)x;
        }
        #endregion OnLivePlayerTeamRoleChange

        #region OnStopLiveLoad
        private void Do_OnStopLiveLoad(object x)
        {
            StopLiveLoad();
        }
        #endregion OnStopLiveLoad

        #region OnOpenSwapEquipmentPopup
        private void Do_OnOpenSwapEquipmentPopup(object p)
        {
            OpenSwapEquipmentPopup((HostDeviceViewModel) p);
        }

        private void SwapLiveMissionGear(HostDeviceViewModel selectedHostDeviceViewModel)
        {
            // With no player chosen for the swap, the request does nothing.
            if(SelectedSwapEquipmentPlayer==null)
                return;
            // A second swap request while the worker is running is dropped, not queued.
            if(_swapPlayerWorker.IsBusy)
                return;
            // The loading flag is set before the worker starts, and SwapGearThread clears it in
            // its finally block.
            LoadingSwappedPlayer = true;
            _swapPlayerWorker.RunWorkerAsync(selectedHostDeviceViewModel);
        }

        private void SwapGearThread(DoWorkEventArgs args)
        {

            // A clone and the current status are taken before SwapGear changes the player, so the
            // old device can still be addressed and the old gear restored on failure.
            var oldPlayer      = SelectedSwapEquipmentPlayer.Clone();
            var oldPlayerState = SelectedSwapEquipmentPlayer.Status;
            try
            {
                // Both cancel flags are cleared first, so a cancel left over from an earlier run
                // cannot end this wait at once.
                SelectedMatchSetupViewModel.CancelSwapPlayer = false;
                SelectedMatchSetupViewModel.CancelLiveLoad = false;
                var item = args.Argument as HostDeviceViewModel;
                SelectedSwapEquipmentPlayer.SwapGear(item);
                SelectedMatchSetupViewModel.ReloadHostDevice(SelectedSwapEquipmentPlayer);
                // Polls every 10 ms on the worker thread with no time limit, until the device
                // reports Loaded or UpdatedLoaded or CancelSwapPlayer becomes true.
                while (!SelectedMatchSetupViewModel.CancelSwapPlayer &&
                       SelectedSwapEquipmentPlayer.Status != HostDeviceLoadingStatus.Loaded &&
                       SelectedSwapEquipmentPlayer.Status != HostDeviceLoadingStatus.UpdatedLoaded)
                    System.Threading.Thread.Sleep(10);
                if (SelectedSwapEquipmentPlayer.Status == HostDeviceLoadingStatus.Loaded ||
                    SelectedSwapEquipmentPlayer.Status == HostDeviceLoadingStatus.UpdatedLoaded)
                {
                    // When the match is loaded but not yet active, a start command goes to the old
                    // device before the stop command that follows.
                    if (SelectedMatchSetupViewModel.IsMatchLoaded && !SelectedMatchSetupViewModel.IsMatchActive)
                        new ServerStartGame(oldPlayer.ZigbeeAddress, 100).SendRepeated(20, 3);
                    new ServerStopGame(oldPlayer.ZigbeeAddress).SendRepeated(20, 3);
                    // The session id is reduced by one and cast to short, so a session id of 5
                    // sends 4. Values above short range wrap in the default unchecked context.
                    new ServerGameInformation(oldPlayer.ZigbeeAddress,
                            (short) (SelectedMatchSetupViewModel.MatchSetupPageViewModelContext
                                .GetMatchSessionId() - 1))
                        .Send();
                    // After the device loads, the match page records the swap from the old player
                    // to the new one. The popup is then closed and the swap is published to event
                    // subscribers.
                    SelectedMatchSetupViewModel.MatchStandardPageViewModel.SwapGear(SelectedSwapEquipmentPlayer,
                        oldPlayer);
                    ShowSwapEquipmentPopup = false;
                    EventHub.Publish(
                        new PlayPageSwapGearEventArgs(this, SelectedSwapEquipmentPlayer, oldPlayer, SelectedSession));
                }
            }
            catch (Exception e)
            {
                // The exception is reported through both the mail helper and the error service. It
                // is then rethrown so the background worker's completion receives the error.
                PelbeNo.Web.Common.Helpers.SmtpHelper.InstanceSmtp.SendException(e, "developers@vendor.example", "ERROR EXECUTING PlayPageViewModel.SwapLiveMissionGear");
                ErrorService.Instance.SendException(e, null, "ERROR EXECUTING PlayPageViewModel.SwapLiveMissionGear");
                throw;
            }
            finally
            {
                // Runs after success, failure or cancellation, so the loading flag is always
                // cleared.
                LoadingSwappedPlayer = false;
                SelectedMatchSetupViewModel.CancelSwapPlayer = false;
                // A rollback happens when the player did not reach a loaded state.
                if (SelectedMatchSetupViewModel.CancelSwapPlayer || (SelectedSwapEquipmentPlayer.Status != HostDeviceLoadingStatus.Loaded &&
                                                                     SelectedSwapEquipmentPlayer.Status != HostDeviceLoadingStatus.UpdatedLoaded))
                {
                    // Game information is sent to the address the selected player holds at this
                    // point, before its gear is swapped back.
                    new ServerGameInformation(SelectedSwapEquipmentPlayer.ZigbeeAddress,
                            (short) (SelectedMatchSetupViewModel.MatchSetupPageViewModelContext
                                .GetMatchSessionId() - 1))
                        .Send();
                    // The old gear is restored before the saved status, and the device is reloaded
                    // last so it picks up both.
                    SelectedSwapEquipmentPlayer.SwapGear(oldPlayer);
                    SelectedSwapEquipmentPlayer.Status = oldPlayerState;
                    SelectedMatchSetupViewModel.ReloadHostDevice(SelectedSwapEquipmentPlayer);
                }
            }
        }

        #endregion OnOpenSwapEquipmentPopup

        private void Do_OnStopSwapPlayerLoad(object x)
        {
            StopSwapPlayerLoad();
        }

        #region OnSwapGear
        private void Do_OnSwapGear(object p)
        {
            // The swap command is routed to SwapLiveMissionGear, which applies the busy and
            // no-selection guards.
            SwapLiveMissionGear((HostDeviceViewModel)p);
        }
        #endregion OnSwapGear

        public MatchSetupViewModel GetActiveMatchSetupViewModel()
        {
            // Returns the mission held in ActiveLoadedMission, not the selected one.
            return ActiveLoadedMission;
        }
        #endregion Commands
    }
}
