/*
 * Builds and caches the mobile mission setup for the next mission, and serves team rosters from
 * that cache to phones calling the hub. RequestMissionSetup merges the session's reservation
 * details, the phones' team and equipment picks and the armory's device groups into a
 * MobileMissionSetup, then builds a MatchSetupViewModel from it. It stores both results in
 * CurrentMissionSetup and CurrentMatchSetup. RequestMissionTeamsSetup only reads those two caches
 * and returns null until both are set. Both methods hold CurrentMissionSetupSemaphore for their
 * whole body, so a build and a read never overlap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalroDor.Common;
using TalroDor.Common.Enums;
using TalroDor.Common.Extensions;
using TalroDor.Common.Interfaces;
using TalroDor.Data;
using TalroDor.Desktop.ViewModels.Extensions;
using TalroDor.Desktop.ViewModels.Mobile.Data;
using TalroDor.Desktop.ViewModels.Mobile.Services;
using TalroDor.Web.Data.Client;
using TalroDor.Web.Data.Models;
using TalroDor.Web.Data.TransferModels;
using Microsoft.AspNet.SignalR;
using TalroDor.Mobile.Common.Data;
using TalroDor.Mobile.Common.Services;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using FacilitySessionTeamTransportModel = TalroDor.Mobile.Common.Data.FacilitySessionTeamTransportModel;

namespace TalroDor.Desktop.ViewModels.Mobile.Services
{
    public partial class IcePhoneHub : Hub<IIcePhoneHubClient>
    {
        /// <summary>
        /// Returns the cached setup when one exists; otherwise it builds one, caches it and fills
        /// the roles of the mission's teams with devices.
        /// </summary>
        public async Task<MobileMissionSetup> RequestMissionSetup()
        {
            // Callers that arrive during a build wait here, then find the finished cache at the
            // check below instead of building again.
            await CurrentMissionSetupSemaphore.WaitAsync();

            try
            {
                if (CurrentMissionSetup != null && CurrentMatchSetup != null)
                    return CurrentMissionSetup;

                var result = new MobileMissionSetup();
                
                var state = GetState();
                var session = state.GetSession();

                // Both lookups always run; the unranked details are used only when the facility
                // lookup returns null.
                IFacilitySessionDetailTransportModel facilitySessionDetails = await _webApiService.GetFacilitySessionDetails(
                    session.SessionId, session.SessionDateTime, SessionMode.All);
                IFacilitySessionDetailTransportModel unrankedSessionDetails =
                    await _webApiService.GetUnrankedSessionDetails(session.SessionId);
                var sessionDetails = facilitySessionDetails ?? unrankedSessionDetails;

                // Needs a selected game mode type, because Value on an empty nullable throws.
                result.GameModeType = NextMission.SelectedGameModeType.Value;
                // ToList copies only the list, so the edits to each team transport below also
                // reach the objects the state holds.
                result.Teams = state.MissionTeamOption.ToList();

                if (sessionDetails?.Reservations != null)
                {
                    foreach (var teamTransport in result.Teams)
                    {
                        // Finds the phone's selection by username: first the selection whose first
                        // option lists that username, then the option inside it whose key is the
                        // choosing phone's connection id.
                        var foundTeams =
                            state.MissionTeamOption.Select(x => x.SelectedTeams).FirstOrDefault(x => x.SelectedOptions.FirstOrDefault().Value.Any(y => y.PhoneUsername == teamTransport.PhoneUsername));
                        var foundInfo = foundTeams.SelectedOptions.FirstOrDefault(x => x.Value.Any(y => y.PhoneUsername == teamTransport.PhoneUsername));
                        var phone = TalroDor.Desktop.ViewModels.Mobile.Data.MobileDeviceManager.ConnectedDevices.FirstOrDefault(x => x.ConnectionId == foundInfo.Key);

                        // Replaces the stored username with the connected user's display name and
                        // records the connection for the colour lookups that follow.
                        teamTransport.PhoneUsername = phone.User.FullDisplayName;
                        teamTransport.PhoneConnectionId = phone.ConnectionId;

                        // First colour fallback is the colour the phone picked during equipment
                        // assignment.
                        if (teamTransport.TeamColor == TeamColor.None)
                        {
                            teamTransport.TeamColor =
                                state.EquipmentAssignmentTeamOption.SelectedOptions
                                    .SelectMany(x => x.Value).FirstOrDefault(x=>
                                        x.PhoneConnectionId == teamTransport.PhoneConnectionId)?.ColorTypeId??TeamColor.None;
                        }
                        
                        if(teamTransport.TeamColor == TeamColor.None && sessionDetails.Reservations.Any())
                        {
                            // The filter keeps only host device type 3, so at most one group
                            // forms; this yields the first reservation of that type for the phone.
                            var bestGroup = sessionDetails.Reservations
                                .Where(x =>
                                    x.PhoneConnectionId == teamTransport.PhoneConnectionId && x.HostDeviceTypeId == 3)
                                .GroupBy(x => x.HostDeviceTypeId)
                                .OrderByDescending(x => x.Count())
                                .FirstOrDefault()?.FirstOrDefault();

                            if (bestGroup != null)
                            {
                                // The device is looked up only within the licensed customer's
                                // facility; its armory group decides the team colour.
                                var device = _armoryService.GetArmoryDeviceByZigbeeAddress(
                                    bestGroup.HostAddress, 
                                    _licenseProvider.GetCustomer().FacilityId);

                                if (device != null)
                                    teamTransport.TeamColor = device.ArmoryDeviceGroup.TeamColor;
                            }
                        }
                    }

                    // Only players with a session team and a host address become devices. A player
                    // joins the mission team whose selected session teams include that player's
                    // team id.
                    foreach (var player in sessionDetails.Teams
                                 .Select(x => new FacilitySessionTeamTransportModel(x, sessionDetails))
                                 .SelectMany(x => x.Players)
                                 .Where(x => x.FacilitySessionTeamId.HasValue && !string.IsNullOrEmpty(x.HostAddress)))
                    {
                        var missionTeam = result.Teams.FirstOrDefault(x =>
                            x.SelectedTeams.SelectedOptions.SelectMany(o => o.Value).Any(t => t.Id == player.FacilitySessionTeamId));
                        // Devices are unique per address, so a player already added under the same
                        // address is skipped.
                        var hostDevice = missionTeam.HostDevices.FirstOrDefault(x => x.HostAddress == player.HostAddress);

                        if (hostDevice == null)
                            missionTeam.HostDevices.Add(new HostDeviceTransportModel(player, missionTeam));
                    }
                }

                // The mission setup is cached before the match setup is built.
                CurrentMissionSetup = result;
                
                var facilitySessionViewModel = new FacilitySessionViewModel(session);
                var gameModeType = _matchService.GetGameMode(NextMission.SelectedGameModeType.Value, session.SessionMode);
                var gameModeViewModel = new GameModeViewModel(gameModeType, NextMission.GameMode.Category,
                    default(GameModeConfiguration), new List<HostDeviceGroupViewModel>());
                var gameModeCategoryViewModel = new GamePlayItemViewModel(GameModeCategory.MissionCard, GameModeCategory.MissionCard.ToDisplayName());
                // A ranked session gives a ranked mission card match; every other session mode
                // gives a casual one.
                var matchType = session.SessionMode == SessionMode.Ranked
                    ? MatchType.MissionCardRanked
                    : MatchType.MissionCardCasual; 
                
                CurrentMatchSetup =  new MatchSetupViewModel.Builder(MatchSetupMode.Mobile, gameModeCategoryViewModel, facilitySessionViewModel)
                    .ForPreLoadedDefault(matchType, gameModeType, gameModeViewModel, facilitySessionViewModel)
                    .WithMissionCardMission(NextMission.MissionCardGroup, NextMission.Duration)
                    .Build();

                CurrentMatchSetup.EnableDevicePinger();

                var selectedMission = CurrentMatchSetup.SelectedMission;
                // The show is chosen at random from the state's show card for the selected game
                // mode type.
                selectedMission.SelectedShowId = await GetRandomSelectedShow(state.GetShowCard(), NextMission.SelectedGameModeType.Value);

                var armoryDevices = _armoryService.GetArmoryDevices(_licenseProvider.GetCustomer().FacilityId).ToList();
                
                // One device per reservation of the session's teams, each labelled with the
                // username the state holds for it.
                var selectedTeams = sessionDetails.GetTeams(true);
                var devices = selectedTeams.SelectMany(x =>
                    x.Reservations.Select(r => r.ToHostDevice(x))).ToList();
                devices.ForEach(x => x.PhoneUsername = state.GetHostDeviceUsername(x));
                var allSpecialRoles = selectedMission.Teams.SelectMany(x => x.Roles).Where(x => x.IsSpecialPlayerRole).ToList();
                var specialRoleDevices = state.GetSpecialRolePlayers().Select(ToHostDeviceViewModel);
                
                foreach (var team in CurrentMatchSetup.SelectedMission.Teams)
                {
                    var teamTransport = state.GetMissionTeam(team.Id);
                    // The colour comes from the first session team picked for this mission team;
                    // SpectreFive is used when no pick exists.
                    team.TeamColor =
                        teamTransport?.SelectedTeams?.SelectedOptions?.FirstOrDefault().Value?.FirstOrDefault()
                            ?.ColorTypeId ?? TeamColor.SpectreFive;
                    
                   // Every role that accepts accessories gets the reservation devices that
                   // IsSelectable allows next to the role's current devices.
                   var online = team.Roles.Where(x => x.AcceptsAccessories).ToList();
                   if (online.Any())   
                        online.ForEach(role => role.AddRange(devices
                            .Where(r => r.IsSelectable(role.HostDevices)).ToList()));

                   // Only the first special role of the team is filled, with the players the state
                   // lists for that role's id.
                   var special = team.Roles.FirstOrDefault(x => x.IsSpecialPlayerRole);
                   if (special != null)
                   {
                       var specialPlayers = state.GetSpecialRolePlayers(special.Id).Select(ToHostDeviceViewModel);
                       special.AddRange(specialPlayers);
                   }
                   
                   var device = team.Roles.FirstOrDefault(x => x.AcceptsRankedPlayers && !x.IsSpecialPlayerRole);
                   if (device != null)
                   {
                       // Takes host devices from every mission team, not only this one, whose team
                       // has a ranked, non-special role, and keeps those that have a player name.
                       var firstDevices = CurrentMissionSetup.Teams.SelectMany(x => x.HostDevices).Where(r => TeamRoles(r.GameModeTeamId)
                           .Any(role => role.AcceptsRankedPlayers && !role.IsSpecialPlayerRole)).Select(ToHostDeviceViewModel).Where(x =>
                           x.PlayerName != null);
                       device.AddRange(firstDevices);
                   }
                }

                return result;
            }
            catch (Exception e)
            {
                // A bare throw rethrows with the original stack; the finally block still releases
                // the semaphore.
                throw;
            }
            finally
            {
                CurrentMissionSetupSemaphore.Release();
            }
        }

        /// <summary>
        /// Gives each mission team's name, colour and players, but only after RequestMissionSetup
        /// has filled both caches.
        /// </summary>
        public async Task<MissionTeamsTransportModel> RequestMissionTeamsSetup()
        {
            await CurrentMissionSetupSemaphore.WaitAsync();
            
            try
            {
                if (CurrentMissionSetup != null && CurrentMatchSetup != null)
                {
                    var jsonResult = new MissionTeamsTransportModel();

                    // Campaign missions mark their players as special; every other game mode marks
                    // them as casual.
                    var playerTypeId = CurrentMissionSetup.GameModeType == GameModeType.Campaign
                        ? (short) ActivityPlayerType.Special
                        : (short) ActivityPlayerType.Casual;
                    
                    var state = GetState();
                    var session = state.GetSession();

                    jsonResult.SessionId = session.SessionId;
                    jsonResult.ActivityPlayerTypeId = playerTypeId;
                    jsonResult.Teams = CurrentMatchSetup.SelectedMission.Teams.Select(t => new MissionTeamTransportModel { GameModeTeamId = t.Id, Name = t.Name, TeamColor = t.TeamColor }).ToList();
                    // Players come from the state's mission team with the same id; a team with no
                    // picks gets an empty list.
                    jsonResult.Teams.ForEach(t => t.Players = GetPlayersForTeam(state.GetMissionTeam(t.Id)));
                    
                    return jsonResult;
                }
            }
            catch (Exception e)
            {
                // Writes the exception to the debug output before rethrowing, which
                // RequestMissionSetup does not do.
                System.Diagnostics.Debug.WriteLine(e);
                throw;
            }
            finally
            {
                CurrentMissionSetupSemaphore.Release();
            }
            
            // Reached only when a cache is missing, after the finally block has released the
            // semaphore.
            return null;
        }

        // The phones' picks become host devices the mission's roles take: a special-role player by
        // its session reservation, a mission team device by its address.
        private static HostDeviceViewModel ToHostDeviceViewModel(FacilitySessionPlayer player) => new HostDeviceViewModel
        {
            ZigbeeAddress = player.HostAddress,
            PlayerName = player.Name,
            DeviceName = player.HostDeviceName,
            DeviceType = player.HostDeviceType
        };

        /// <summary>
        /// Unlike the player overload, this one carries the team name as the group name and sets no
        /// device type.
        /// </summary>
        private static HostDeviceViewModel ToHostDeviceViewModel(HostDeviceTransportModel device) => new HostDeviceViewModel
        {
            ZigbeeAddress = device.HostAddress,
            PlayerName = device.PlayerName,
            DeviceName = device.DeviceName,
            GroupName = device.TeamName
        };

        /// <summary>
        /// Yields no roles for an id that matches no team of the selected mission, so the
        /// ranked-role filter in RequestMissionSetup drops such devices.
        /// </summary>
        private IEnumerable<GameModeTeamRoleViewModel> TeamRoles(Guid gameModeTeamId) =>
            CurrentMatchSetup.SelectedMission.Teams.FirstOrDefault(x => x.Id == gameModeTeamId)?.Roles ?? Enumerable.Empty<GameModeTeamRoleViewModel>();

        /// <summary>
        /// The players of the session teams that the phones picked for this mission team.
        /// </summary>
        private static List<FacilitySessionPlayer> GetPlayersForTeam(MissionTeamTransportModel missionTeam) =>
            missionTeam?.SelectedTeams?.SelectedOptions.SelectMany(x => x.Value).Where(x => x.Players != null).SelectMany(x => x.Players).ToList()
            ?? new List<FacilitySessionPlayer>();
    }
}
