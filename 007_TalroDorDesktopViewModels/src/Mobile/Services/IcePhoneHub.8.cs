/*
 * Serves phone requests for the next mission's teams and for swapping one piece of gear for
 * another. GetMissions builds a transport model for each non-custom team through
 * GetTeamTransportModel, writes the teams' devices into the shared mobile state and pushes the
 * equipment-assignment team option to the caller before returning. SwapGear, when the game is
 * live, swaps the device inside the loaded match and waits for it to reload, then asks the web API
 * to record the swap and updates the local mission setup when that succeeds.
 */
using System;
using System.Linq;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Threading.Tasks;
using Microsoft.AspNet.SignalR;
using TalroDor.Common;
using TalroDor.Desktop.ViewModels.Mobile.Data;
using TalroDor.Mobile.Common.Data;
using TalroDor.Mobile.Common.Services;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using TalroDor.Desktop.ViewModels.EventArguments;
using TalroDor.Data;
using System.Threading;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using System.Collections.Generic;

namespace TalroDor.Desktop.ViewModels.Mobile.Services
{
    /// <summary>
    /// Handles mobile pinger device requests
    /// </summary>
    public partial class IcePhoneHub : Hub<IIcePhoneHubClient>
    {
        /// <summary>
        /// Gets the missions and teams that do not have any vest tags
        /// </summary>
        /// <returns>The missions and teams that do not have any vest tags</returns>
        public async Task<MissionTeamsTransportModel> GetMissions()
        {
            var state = GetState();
            var session = state?.GetSession();
            // Without a session or a mission card option the phone gets null and the shared state
            // is left as it was.
            if (session == null || state.MissionCardOption == null) return null;
            var teams = NextMission.GameMode.GameModeTeams.Where(x => x.DisplayType != GameModeTeamDisplayType.Custom).Select(GetTeamTransportModel).ToList();
            // Replaces the shared list of host devices with this mission's team devices and turns
            // battery monitoring on for later readers of the state.
            UpdateGlobalState(mobileState =>
            {
                mobileState.AllMatchHostDevices = teams.SelectMany(x => x.HostDevices.Select(y => new MobileHostDevice(y))).ToList();
                mobileState.IsMonitoringNaviosBatteries = true;
            });
            // The caller receives the option through this client call and again inside the
            // returned model.
            await Clients.Caller.UpdateEATeamOptions(state?.EquipmentAssignmentTeamOption);
            return new MissionTeamsTransportModel
            {
                MissionName = NextMission.GameMode.Type.ToDisplayName(),
                RequiresAccessories = NextMission.RequiresAccessories,
                RequiresAdditionalRoleAssignments = NextMission.RequiresAdditionalRoleAssignments,
                Teams = teams,
                EquipmentAssignmentTeamOption = state?.EquipmentAssignmentTeamOption
            };
        }

        /// <summary>
        /// Attempts to swap a mobile player
        /// </summary>
        /// <param name="originalZigbeeAddress">The address of the device to swap out</param>
        /// <param name="newZigbeeAddress">The address of the device to swap in</param>
        /// <param name="isLiveGame">if game is live and running.</param> 
        /// <returns>True if the swapper was valid. Otherwise false</returns>
        public async Task<bool> SwapGear(string originalZigbeeAddress, string newZigbeeAddress, bool isLiveGame)
        {
            var state = GetState();
            var session = state.GetSession();
            // The old device is found among the mission's team devices by ZigbeeAddress and the
            // new one in the armory; a miss on either, or no session, returns false before
            // anything changes.
            var equipmentAssignment = CurrentMissionSetup.Teams.SelectMany(x => x.HostDevices).FirstOrDefault(x => x.ZigbeeAddress == originalZigbeeAddress);
            var matchHostDevice = _armoryService.GetArmoryDeviceByZigbeeAddress(newZigbeeAddress);
            if (session == null || equipmentAssignment == null || matchHostDevice == null) return false;
            if (isLiveGame)
            {
                try
                {
                    var pmMatchDevice = CurrentMatchSetup.AllHostDeviceViewModels.FirstOrDefault(x => x.ZigbeeAddress == originalZigbeeAddress);
                    var pmMatchTeamDevice = CurrentMatchSetup.TeamHostDevices.FirstOrDefault(x => x.ZigbeeAddress == originalZigbeeAddress);

                    // Taken before SwapGear changes the match device; the game commands and the
                    // swap event below use the clone.
                    var clonehostDevice = pmMatchDevice.Clone();
                    var newMatchDevice = new HostDeviceViewModel(matchHostDevice);
                    // The incoming device takes over the outgoing device's role so the player
                    // keeps the same role in the match.
                    newMatchDevice.Role = pmMatchDevice.Role;
                    pmMatchDevice.SwapGear(newMatchDevice);
                    pmMatchTeamDevice?.SwapGear(newMatchDevice);
                    CurrentMatchSetup.ReloadHostDevice(pmMatchDevice); //because gear changed.
                    // Blocks this hub call, polling every 10 ms, until the reloaded device reports
                    // Loaded or LoadedYellowTeam or the match setup sets CancelSwapPlayer.
                    while ((!CurrentMatchSetup.CancelSwapPlayer) && (pmMatchDevice.Status != HostDeviceLoadingStatus.Loaded && pmMatchDevice.Status != HostDeviceLoadingStatus.LoadedYellowTeam))
                    {
                        Thread.Sleep(10);
                    }
                    // A cancelled wait leaves the device unloaded, so the game commands and the
                    // swap event are skipped but the web call below still runs.
                    if (pmMatchDevice.Status == HostDeviceLoadingStatus.Loaded || pmMatchDevice.Status == HostDeviceLoadingStatus.LoadedYellowTeam)
                    {
                        if (CurrentMatchSetup.IsMatchLoaded && CurrentMatchSetup.IsMatchActive == false)
                        {
                            // When the match is loaded but not yet active, a start with 0 is sent
                            // before the stop.
                            new ServerStartGame(clonehostDevice.ZigbeeAddress, 0).SendRepeated();

                        }
                        new ServerStopGame(clonehostDevice.ZigbeeAddress).SendRepeated();
                        // The game information carries the match session id minus one as a short,
                        // for example 12 becomes 11.
                        new ServerGameInformation(clonehostDevice.ZigbeeAddress, (short)(CurrentMatchSetup.MatchSetupPageViewModelContext.GetMatchSessionId() - 1)).Send();
                        CurrentMatchSetup.MatchStandardPageViewModel.SwapGear(pmMatchDevice, clonehostDevice);
                        _eventHub.Publish(new PlayPageSwapGearEventArgs(this, pmMatchDevice, clonehostDevice, CurrentMatchSetup.SelectedSession));
                    }
                    //set null
                    pmMatchDevice = null;
                    pmMatchTeamDevice = null;
                    clonehostDevice = null;
                    newMatchDevice = null;
                }
                catch (Exception e)
                {
                }
                
            }

            // Runs whether or not the live swap happened; the catch above discards any exception
            // from the live part.
            var result = await _webApiService.PostSwapHostDevice(session.SessionId, originalZigbeeAddress, matchHostDevice.ZigbeeAddress, matchHostDevice.DeviceName, (short)matchHostDevice.DeviceType);
            if (result)
            {
                // Finds the assignment by HostAddress, not ZigbeeAddress as above, and points it
                // at the new device's address and name.
                var newEquipmentAssignment = CurrentMissionSetup.Teams.SelectMany(x => x.HostDevices).FirstOrDefault(x => x.HostAddress == originalZigbeeAddress);
                newEquipmentAssignment.HostAddress = matchHostDevice.ZigbeeAddress;
                newEquipmentAssignment.DeviceName = matchHostDevice.DeviceName;
            }
            // True once the opening checks pass, even when the web call returned false.
            return true;
        }

        /// <summary>
        /// A mission team with the phones' session-team picks and the devices of those teams'
        /// players that have an address.
        /// </summary>
        private MissionTeamTransportModel GetTeamTransportModel(TalroDor.Mobile.Common.Data.GameModeTeam team)
        {
            // Uses the phones' stored picks for this team; when the state, the team entry or its
            // SelectedTeams is null it falls back to GetConnectedConnections.
            var selectedTeams = GetState()?.GetMissionTeam(team.Id)?.SelectedTeams ?? GetConnectedConnections();
            var missionTeam = new MissionTeamTransportModel(team, selectedTeams, new List<HostDeviceTransportModel>());
            // Players with a null or empty HostAddress are left out, so a team can carry fewer
            // devices than players.
            missionTeam.HostDevices.AddRange(GetPlayersForTeam(missionTeam)
                .Where(x => !string.IsNullOrEmpty(x.HostAddress))
                .Select(x => new HostDeviceTransportModel(x, missionTeam)));
            return missionTeam;
        }
    }
}
