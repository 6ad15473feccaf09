/*
 * SignalR hub methods let connected phones drive a mission on the desktop. Phones use them to pick
 * special roles, load and ready a match, start, stop and upload it, send Zigbee commands to single
 * devices, list swappable armory devices, play manual shows and move between pages. Most methods
 * act on the shared CurrentMatchSetup and then broadcast the result through Clients.All or
 * Clients.Others. Per-phone state lives in MobileDeviceManager, keyed by SignalR connection id,
 * and the private helpers at the end default that id to the caller's. Work on the setup's commands
 * and UI-bound events goes through UiThread.Invoke. The guards set the order: PlayMission acts
 * only on a loaded, inactive match, and CancelMissionLoad acts only while loading.
 */
using TalroDor.Common;
using TalroDor.Common.Extensions;
using TalroDor.Common.Helpers;
using TalroDor.Common.Services;
using TalroDor.Data;
using TalroDor.Data.Services;
using TalroDor.Desktop.ViewModels.EventArguments;
using TalroDor.Desktop.ViewModels.Helpers;
using TalroDor.Desktop.ViewModels.Mobile.Data;
using TalroDor.Desktop.ViewModels.Mobile.Services;
using TalroDor.Desktop.ViewModels.Shows;
using TalroDor.Mobile.Common.Data;
using TalroDor.Mobile.Common.Data.Enum;
using TalroDor.Mobile.Common.Services;
using Microsoft.AspNet.SignalR;
using NAudio.Wave;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PelbeNo.Common;
using PelbeNo.Windows.Extensions;
using PelbeNo.Windows.Utility;


namespace TalroDor.Desktop.ViewModels.Mobile.Services
{
    public partial class IcePhoneHub : Hub<IIcePhoneHubClient>
    {
        /// <summary>
        /// Records the caller's role selection in global state, then prunes the selected options.
        /// Every device no longer in the incoming selection is removed from whichever entry holds
        /// it, not just from the caller's entry. The pruned RoleOption is then written back and
        /// broadcast to all clients. Returns false only when the caller's state has no session.
        /// </summary>
        public async Task<bool> SelectSpecialRolesOption(SelectPhoneOption<FacilitySessionPlayerTransportModel> selection)
        {
            var deviceState = this.GetState();
            var session = deviceState?.GetSession();

            if (session == null) return false;

            this.UpdateGlobalState((state) => { state?.RoleOption?.UpdateOption(this.Context.ConnectionId, selection); });

            // ToList takes a snapshot of the flattened devices, so removing from the underlying
            // lists inside the loop does not disturb the enumeration.
            foreach (var device in deviceState.RoleOption.SelectedOptions.SelectMany(x => x.Value).ToList())
            {
                    // A match needs both the host address and the assigned role id, so the same
                    // device kept under a different role still counts as unselected.
                    var selectedDevice = selection.Selection.FirstOrDefault(x => x.HostAddress == device.HostAddress && x.AssignedRoleId == device.AssignedRoleId);
                if (selectedDevice == null )
                    {
                        var foundDevice = deviceState.RoleOption.SelectedOptions.FirstOrDefault(x => x.Value.Any(d => d.HostAddress == device.HostAddress && d.AssignedRoleId == device.AssignedRoleId));
                        foundDevice.Value.Remove(device);
                }
            }

            this.UpdateGlobalState((state) => state.RoleOption = deviceState.RoleOption);
            Clients.All.UpdateSpecialRoles(deviceState.RoleOption);

            

            return true;
        }

        /// <summary>
        /// Nulls the held mission setup and then returns whatever RequestMissionSetup produces.
        /// </summary>
        public async Task<MobileMissionSetup> ForceReloadMissionSetup()
        {
            CurrentMissionSetup = null;
            return await RequestMissionSetup();
        }

        /// <summary>
        /// Returns false while a load is already running. Otherwise it creates a match record with
        /// zero rounds and keeps the team selections. It stores the new match id and then starts
        /// loading.
        /// </summary>
        public async Task<bool> LoadMission()
        {
            if (IsMatchLoading) return false;

            CurrentMatchSetup.DisableDevicePinger();

            var match = CurrentMatchSetup.ToMatch(numRounds: 0, clearTeamSelections: false);
            CurrentMatchSetup.MatchId = _matchService.CreateMatch(match);

            // The load command runs on the UI thread. Only after that are the other clients told
            // that loading began, at 0 percent with no error.
            await UiThread.Invoke(() => { CurrentMatchSetup.LoadMatchCommand.Execute(null); });

            this.Clients.Others.ForceLoadingUpdate(new ForceLoadingUpdateTransportModel
            {
                IsLoading = true,
                ErrorLoading = false,
                LoadComplete = false,
                LoadingPercentage = 0
            });

            return true;
        }

        /// <summary>
        /// Reuses LoadMatchCommand, passing true instead of the null that LoadMission passes.
        /// Returns false when nothing is loading.
        /// </summary>
        public async Task<bool> CancelMissionLoad()
        {
            if (!IsMatchLoading) return false;

            await UiThread.Invoke(() => { CurrentMatchSetup.LoadMatchCommand.Execute(true); });

            return true;
        }

        /// <summary>
        /// Clears both ready flags on every team and pushes them to global state, so a later load
        /// starts with no team ready. It also stops the video, cancels any load in progress (which
        /// does nothing when none is running), stops the match and disables the pinger.
        /// </summary>
        public async Task UnloadMission()
        {
            var state = this.GetState();

            state.MissionTeamOption.ForEach(x => x.ReadyForRules = false);
            state.MissionTeamOption.ForEach(x => x.ReadyForPlay = false);
            UpdateGlobalState(x => x.MissionTeamOption = state.MissionTeamOption);

            _eventHub.Publish(new MobileMatchPlayVideoEventArgs { PlayVideo = false });
            await CancelMissionLoad();
            CurrentMatchSetup.StopMatchCommand.Execute(this);
            CurrentMatchSetup.DisableDevicePinger();
        }

        public async Task<bool> ToggleTeamReady(MissionTeamTransportModel team)
        {
            // The semaphore serializes concurrent toggles, so the ready counts below are computed
            // on one consistent state.
            await ToggleTeamReadySemaphore.WaitAsync();

            try
            {
                var state = this.GetState();
                var stateTeam = state.MissionTeamOption.FirstOrDefault(x => x.GameModeTeamId == team.GameModeTeamId);
                if (stateTeam != null)
                {
                    // Only ReadyForRules is copied from the incoming team; its other fields are
                    // ignored.
                    stateTeam.ReadyForRules = team.ReadyForRules;
                }
                else
                {
                    return false;
                }

                UpdateGlobalState(x => x.MissionTeamOption = state.MissionTeamOption);

                // Null SelectedTeams or SelectedOptions count as zero. Example: two teams with one
                // selected option each give 2 assigned; with both teams ready, 2 >= 2 and video
                // playback is requested.
                var numberOfAssignedPhones = state.MissionTeamOption.Sum(x => x.SelectedTeams?.SelectedOptions?.Count ?? 0);
                var numberOfReadyPhones = state.MissionTeamOption.Count(x => x.ReadyForRules);

                Clients.All.UpdateTeamReady(stateTeam);

                if (numberOfReadyPhones >= numberOfAssignedPhones)
                {
                    await UiThread.Invoke(() => { _eventHub.Publish(new MobileMatchPlayVideoEventArgs { PlayVideo = true }); });
                    return true;
                }

                return false;
            }
            finally
            {
                // Released in finally, so an early return or an exception still frees the
                // semaphore for the next caller.
                ToggleTeamReadySemaphore.Release();
            }

        }

        public async Task<bool> ToggleMissionVideo()
        {
            // Toggle flips the current video state rather than setting it.
            _eventHub.Publish(new MobileMatchPlayVideoEventArgs { Toggle = true });
            return true;
        }

        /// <summary>
        /// Flips ShowRules, reassigns the selected mission to the match page view model and
        /// refreshes the alternate windows. It then tells every client whether rules are now
        /// showing.
        /// </summary>
        public async Task<bool> ToggleMissionRules()
        {
            CurrentMatchSetup.ShowRules = !CurrentMatchSetup.ShowRules;
            CurrentMatchSetup.MatchStandardPageViewModel.AssignNextMission(CurrentMatchSetup.SelectedMission);
            AlternateWindowHelper.Instance.UpdateAlternateWindows();

            Clients.All.ForceLoadPageUpdate(new ForceLoadPageUpdateTransportModel
            {
                ShowingRules = CurrentMatchSetup.ShowRules
            });

            return true;
        }

        public async Task<bool> PlayMission()
        {
            // Only a loaded match that is not yet active is started; in every other case the
            // method still returns true without doing anything.
            if (CurrentMatchSetup.IsMatchLoaded && !CurrentMatchSetup.IsMatchActive)
            { 
                await UiThread.Invoke(() =>
                {
                    _eventHub.Publish(new MobileMatchPlayVideoEventArgs { PlayVideo = false });
                    CurrentMatchSetup.StartMatchCommand.Execute(null);
                    AlternateWindowHelper.Instance.UpdateAlternateWindows();
                });

                // Runs after the UI work completes, so clients are moved to the playing page only
                // once the start command has executed.
                await GoToMatchPage();
            }
            
            return true;
        }

        /// <summary>
        /// Builds a Match snapshot from the page view model. When there is none, all clients are
        /// sent back to MissionSetup and null is returned.
        /// </summary>
        public async Task<TalroDor.Mobile.Common.Data.Match> GetCurrentMatch()
        {
            var matchViewModel = CurrentMatchSetup.MatchStandardPageViewModel;
            if (matchViewModel != null)
            {
                var match = new TalroDor.Mobile.Common.Data.Match(matchViewModel);
                return match;
            }

            Clients.All.ForcePageBack(new ForcePageNavigationTransportModel { CallerConnectionId = Context.ConnectionId, MoveToPage = MobileDevicePage.MissionSetup });
            return null;
        }

        public async Task<bool> StopMatch()
        {
            CurrentMatchSetup.StopMatchCommand.Execute(this);

            return true;
        }

        public async Task<bool> UploadMatch(List<MatchWinnerOptionTransportModel> selectedWinners = null)
        {
            // Uploads with the chosen winners and true; CancelUploadMatch passes null and false.
            // Both mark NextMission complete.
            CurrentMatchSetup.UploadMobileMatchResult(selectedWinners, true);
            NextMission.Status = MissionStatus.COMPLETE;
            return true;
        }

        public async Task<bool> CancelUploadMatch()
        {
            CurrentMatchSetup.UploadMobileMatchResult(null, false);
            NextMission.Status = MissionStatus.COMPLETE;
            return true;
        }

        /// <summary>
        /// Each device command below is addressed by the Zigbee host address and sent at once, and
        /// each returns true whatever the outcome.
        /// </summary>
        public async Task<bool> ServerBeepDevice(string hostAddress)
        {
            var beepCommand = new PelbeNo.IO.Ports.Zigbee.Hail.Commands.ServerBeep(hostAddress);
            beepCommand.Send();
            return true;
        }

        public async Task<bool> ServerDamageDevice(string hostAddress)
        {
            // Damage and heal use fixed amounts from DamageUtility, not values from the caller.
            var damageCommand = new PelbeNo.IO.Ports.Zigbee.Hail.Commands.ServerDamage(hostAddress, DamageUtility.ServerDamageAmount);
            damageCommand.Send();
            return true;
        }

        public async Task<bool> ServerHealDevice(string hostAddress)
        {
            var healCommand = new PelbeNo.IO.Ports.Zigbee.Hail.Commands.ServerHeal(hostAddress, DamageUtility.ServerHealAmount);
            healCommand.Send();
            return true;
        }

        public async Task<bool> ServerKillDevice(string hostAddress)
        {
            var deathCommand = new PelbeNo.IO.Ports.Zigbee.Hail.Commands.ServerKill(hostAddress);
            deathCommand.Send();
            return true;
        }

        public async Task<bool> ServerRespawnDevice(string hostAddress)
        {
            var revivalCommand = new PelbeNo.IO.Ports.Zigbee.Hail.Commands.ServerRespawn(hostAddress);
            revivalCommand.Send();
            return true;
        }

        /// <summary>
        /// Finds the devices in use by collecting the host addresses of all teams in the current
        /// mission. It then takes the facility's device groups that contain any device in use and
        /// flattens them. Devices already in use are dropped, and in a live game only devices of
        /// the clicked device's type are kept. Example: devices 1 and 2 in use from group A, which
        /// holds 1–4, yields 3 and 4.
        /// </summary>
        public async Task<List<ArmoryDeviceTransportModel>> GetSwappableDevices(string hostAddress, bool isLiveGame)
        {
            //first get the device that was clicked to find its module types
            var originalArmoryDevice = _armoryService.GetArmoryDeviceByZigbeeAddress(hostAddress);

            //next, get all of the available devices
            var addresses = CurrentMissionSetup.Teams.SelectMany(x => x.HostDevices).Select(x => x.HostAddress).ToList();
            var usedArmoryDevices = _armoryService.GetArmoryDevicesByZigbeeAddresses(addresses);

            var availableArmoryDevices = _licenseProvider.GetCustomer().FacilityId
                .Pipe(_armoryService.GetArmoryDeviceGroups)
                .Where(x => usedArmoryDevices.Select(ad => ad.ArmoryDeviceGroupId).Contains(x.Id))
                .SelectMany(x => x.ArmoryDevices)
                .Where(x => usedArmoryDevices.All(ad => ad.ZigbeeAddress != x.ZigbeeAddress))
                .Where(x => !isLiveGame || (originalArmoryDevice != null && x.DeviceType == originalArmoryDevice.DeviceType))
                .ToList();

            // An unknown clicked device or no candidates yields an empty list, never null.
            if (originalArmoryDevice != null && availableArmoryDevices.Any())
            {
                return availableArmoryDevices.Select(x => new ArmoryDeviceTransportModel(x)).ToList();
            }
            return new List<ArmoryDeviceTransportModel>();
        }

        public async Task<bool> GetManualShows()
        {
            var allShows = _showService.GetShows();

            // A show counts as manual when at least one of its events is of type ManualPlay.
            var manualShows = allShows.Where(x => x.Events.Any(ev => ev.EventType == ShowEventType.ManualPlay)).Select(x => new ManualShow(x)).ToList();
            this.Clients.All.UpdateManualShows(manualShows);

            return true;
        }

        /// <summary>
        /// Loads the show and, for each ManualPlay event, replaces every preview default's Name
        /// with its Value in both the lighting command and the sound path. Non-empty commands go to
        /// the lighting service. The sound acts as a toggle: if a sound is already playing, it is
        /// stopped instead of the new one being started.
        /// </summary>
        public async Task<bool> PlayManualShow(Guid showId)
        {
            var show = _showService.GetShow(showId);

            // The preview defaults are fetched only while the cached list is empty, then reused on
            // later calls.
            if (!_showPreviewDefaults.Any()) _showPreviewDefaults.ClearAndAddRange(_showService.GetShowPreviewDefaults().ToList());

            foreach (var showEvent in show.Events.Where(x => x.EventType == ShowEventType.ManualPlay))
            {
                var command = showEvent.LightingCommand;
                var soundFile = showEvent.SoundFilePath;
                foreach (var defaultPreview in _showPreviewDefaults)
                {
                    command = command.Replace(defaultPreview.Name, defaultPreview.Value);
                    soundFile = soundFile.Replace(defaultPreview.Name, defaultPreview.Value);
                }

                if (!String.IsNullOrEmpty(command))
                {
                    _lightingService.SendCommand(command);
                }

                if (!String.IsNullOrEmpty(soundFile))
                {
                    if (!_isSoundPlaying)
                    {
                        _waveOutput = _audioService.PlaySound(_waveOutput, soundFile, _soundOutputDeviceId, false, OnSoundStopped);
                        // The flag is set only if the audio service returned an output, and
                        // OnSoundStopped clears it when playback ends.
                        _isSoundPlaying = _waveOutput != null;
                    }
                    else
                    {
                        _audioService.StopSound(_waveOutput, false);
                        _isSoundPlaying = false;
                    }
                }
            }

            return true;
        }

        private void OnSoundStopped(object sender, StoppedEventArgs stoppedEventArgs)
        {
            _isSoundPlaying = false;
        }

        public async Task<bool> BackPressed(MobileDevicePage toPage, bool forceMove = false)
        {
            // Relies on the enum order: any page ordered before JoinSession is ignored and true is
            // still returned.
            if (toPage < MobileDevicePage.JoinSession) return true;

            MobileDeviceManager.CurrentMobileDevicePage = toPage;
            
            if (forceMove)
            {
                // With forceMove, the other clients are sent back to the same page, tagged with
                // the caller's connection id.
                this.Clients.Others.ForcePageBack(new ForcePageNavigationTransportModel
                {
                    CallerConnectionId = this.Context.ConnectionId,
                    MoveToPage = toPage
                });
            }
            
            return true;
        }

        /// <summary>
        /// Sets the current page and, with forceMove, pushes the other clients forward to it.
        /// </summary>
        public async Task<bool> SetNextPage(MobileDevicePage moveToPage, bool forceMove = false)
        {
            MobileDeviceManager.CurrentMobileDevicePage = moveToPage;
            
            if ( forceMove)
            {
                var deviceState = this.GetState();
                this.UpdateGlobalState((x) => { x = deviceState; });
                this.Clients.Others.ForcePage(new ForcePageNavigationTransportModel
                {
                    CallerConnectionId = this.Context.ConnectionId,
                    MoveToPage = moveToPage
                });
            }
    

            return true;
        }

        private async Task<bool> GoToMatchPage()
        {
            // Unlike SetNextPage, this goes to Clients.All, so the caller is moved to the playing
            // page as well.
            MobileDeviceManager.CurrentMobileDevicePage = MobileDevicePage.Playing;

            this.Clients.All.ForcePage(new ForcePageNavigationTransportModel
            {
                CallerConnectionId = this.Context.ConnectionId,
                MoveToPage = MobileDevicePage.Playing
            });

            return true;
        }


        public void JoinGroup(string groupName)
        {
            // Adds this connection to the named SignalR group.
            Groups.Add(this.Context.ConnectionId, groupName);
        }

        #region MobilePhoneState

        private void InitalizeState()
        {
            // Seeds this connection's phone state from the last global state held by
            // MobileDeviceManager.
            MobileDeviceManager.SetStateFromLastGlobalState(this.Context.ConnectionId);
        }

        private PhoneState GetState()
        {
            return MobileDeviceManager.GetState(this.Context.ConnectionId);
        }

        private bool SetState(PhoneState state, string connectionId = null)
        {
            // SetState, UpdateState and UpdateDevice act on the caller's connection unless another
            // id is given.
            return MobileDeviceManager.SetState(connectionId ?? this.Context.ConnectionId, state);
        }

        private bool UpdateState(Action<PhoneState> update, string connectionId = null)
        {
            return MobileDeviceManager.UpdateState(connectionId ?? this.Context.ConnectionId, update);
        }

        private bool UpdateGlobalState(Action<PhoneState> update)
        {
            // Applies the update to the state shared across connections rather than to a single
            // phone.
            return MobileDeviceManager.UpdateGlobalState(x => update(x));
        }

        private bool UpdateDevice(Action<ConnectedMobileDevice> update, string connectionId = null)
        {
            return MobileDeviceManager.UpdateDevice(connectionId ?? this.Context.ConnectionId, x => update(x));
        }

        #endregion

    }
}
