/*
 * Lets connected phones choose mission teams, accessories and special-role players for the next
 * mission, keeping each phone's picks keyed by its connection id. The Get methods build option
 * lists from the mission's game mode, the armory service and the web API, merge them into one
 * list, save it to the caller's state and hand that same merged list to every returned role. The
 * Select methods act only when the caller's state has a session: they write the pick into the
 * global state and then push the updated options to all clients. Earlier picks reach later Get
 * calls through the SelectedOptions passed into each new option list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using System.Threading.Tasks;
using TalroDor.Common.Interfaces;
using TalroDor.Data;
using TalroDor.Data.Services;
using TalroDor.Mobile.Common.Data;
using TalroDor.Mobile.Common.Services;
using TalroDor.Web.Data;
using TalroDor.Web.Data.Client;
using Microsoft.AspNet.SignalR;
using Microsoft.AspNet.SignalR.Hubs;
using System.Windows;
using TalroDor.Web.Data.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using GameMode = TalroDor.Mobile.Common.Data.GameMode;
using FacilitySessionTeamTransportModel = TalroDor.Mobile.Common.Data.FacilitySessionTeamTransportModel;

namespace TalroDor.Desktop.ViewModels.Mobile.Services
{
    /// <summary>
    /// ASP.NET Connection Hub to control the ICE Phone
    /// </summary>
    public partial class IcePhoneHub : Hub<IIcePhoneHubClient>
    {
        /// <summary>
        /// True when any team of the game mode has at least one role that is a shooting-team camera
        /// person, equipment camera person, equipment transmitter or players-team sound person.
        /// </summary>
        private bool RequiresSpecializedRoles(GameMode gameMode)
        {
            return gameMode.GameModeTeams.Any(x => x.GameModeTeamRoles.Any(r => r.RoleType == RoleType.ShootingTeamCameraPerson || r.RoleType == RoleType.EquipmentCameraPerson || r.RoleType == RoleType.EquipmentTransmitter || r.RoleType == RoleType.PlayersTeamSoundPerson));
        }
        /// <summary>
        /// True as soon as one team is named something other than exactly "Alpha" or "Bravo"; a
        /// mode whose teams are only those two needs no mission team choice.
        /// </summary>
        private bool RequiresMissionTeamSelection(GameMode gameMode)
        {
            return gameMode.GameModeTeams.Any(x => x.Name != "Alpha" && x.Name != "Bravo");
        }
        #region Options
        #region EA Teams
        /// <summary>
        /// Returns false without changing anything when the caller has no session; otherwise it
        /// stores the pick and broadcasts the mission team options.
        /// </summary>
        public async Task<bool> SelectMissionTeamOption(MissionTeamTransportModel missionTeam,
            SelectPhoneOption<FacilitySessionTeamTransportModel> selection)
        {
            var deviceState = GetState();
            var session = deviceState?.GetSession();
            if (session != null)
            {
                
                // Only the first selected facility session team decides which branch runs, even if
                // the selection holds more than one.
                var selectedEaTeam = selection.Selection.FirstOrDefault();
                if (selectedEaTeam != null)
                {
                    // Looks for the phone whose equipment-assignment pick already contains that
                    // same facility session team, so the mission team pick is filed under that
                    // phone rather than under the caller.
                    var eaTeam = deviceState.EquipmentAssignmentTeamOption.SelectedOptions.FirstOrDefault(eaOption => eaOption.Value.Any(x => x.FacilitySessionTeamId == selectedEaTeam.FacilitySessionTeamId));

                    // The key of each SelectedOptions entry is a connection id.
                    var connectionId = eaTeam.Key;
                    UpdateGlobalState(x =>
                    {
                        // SelectedOptions is looked up by the connection id that owns the matching
                        // EA team; the mission team's pick is stored under that connection.
                        var devices = x.EquipmentAssignmentTeamOption?.SelectedOptions[connectionId];
                        // If that connection has no equipment-assignment entry in the global
                        // state, the mission team pick is not stored at all.
                        if (devices == null) return;
                        x.GetMissionTeam(missionTeam.GameModeTeamId)?.SelectedTeams?.UpdateOption(connectionId, selection);
                    });
                }
                else
                {
                    UpdateGlobalState(x =>
                    {
                        // The mission team is found by its game mode team id; an empty pick clears this
                        // phone's pick.
                        x.GetMissionTeam(missionTeam.GameModeTeamId)?.SelectedTeams?.UpdateOption(Context.ConnectionId, selection);
                    });
                }

                // Sends the MissionTeamOption from the state read at the start of the call to
                // every connected client, not only to the caller.
                Clients.All.UpdateMissionTeamOptions(deviceState.MissionTeamOption);

                return true;
            }
            return false;
        }
        #endregion EA Teams
        #region Accessories
        /// <summary>
        /// Returns null when there is no next mission, no state for the caller, or no role
        /// qualifies as an accessory role.
        /// </summary>
        public async Task<List<GameModeTeamRoleTransportModel>> GetAccessories()
        {
            if (NextMission == null)
                return null;


            var state = GetState();
            if (state != null)
            {
                var selectedAccessories = state?.AccessoryOption?.SelectedOptions;
                // Takes every role of teams that are shown as Simple or that contain an Accessory
                // role, then drops the role named "GameModeTeamRole_Players".
                var accessoryRoles = NextMission.GameMode.GameModeTeams.Where(x => x.DisplayType == GameModeTeamDisplayType.Simple || x.GameModeTeamRoles.Any(r => r.RoleType == RoleType.Accessory)).SelectMany(x => x.GameModeTeamRoles)
                    .Where(x => x.Name != "GameModeTeamRole_Players").ToList();
                if (!accessoryRoles.Any())
                    return null;

                List<ArmoryDeviceTransportModel> assignableEquipments = new List<ArmoryDeviceTransportModel>();

                List<GameModeTeamRoleTransportModel> roles = new List<GameModeTeamRoleTransportModel>();
                foreach (var role in accessoryRoles)
                {
                    // Candidate equipment comes from the armory by the role's host device types;
                    // duplicates with the same ZigbeeAddress are removed within the role.
                    var assignableEquipment = _armoryService.GetEquipmentByHostDeviceType(role.HostDeviceTypes).ToList();

                    var assignableEquipmentTransport = assignableEquipment.Select(x => new ArmoryDeviceTransportModel(x))
                        .DistinctByCustom(x => x.ZigbeeAddress).ToList();
                    
                    assignableEquipments.AddRange(assignableEquipmentTransport);

                    roles.Add(new GameModeTeamRoleTransportModel(role,
                        PhoneOptionList<ArmoryDeviceTransportModel>.WithOptions(AccessoryArmoryDevices, assignableEquipmentTransport, selectedAccessories)));
                }

                // Combines the candidates of all roles and removes duplicates again across roles.
                // For example, if two roles each allow the device at the same ZigbeeAddress, it
                // appears once in the merged list.
                var option = PhoneOptionList<ArmoryDeviceTransportModel>.WithOptions(AccessoryArmoryDevices,
            assignableEquipments.DistinctByCustom(x => x.ZigbeeAddress).ToList(), selectedAccessories);


                // Saves the merged list, with the current selections, as the caller's accessory
                // option so later selection calls work on it.
                UpdateState(x => x.AccessoryOption = option);

                // Each accessory role is returned with the same merged option list rather than
                // only the devices for its own host types.
                var accessories = accessoryRoles.Select(x => new GameModeTeamRoleTransportModel(x, option)).ToList();

                return accessories;
            }
            return null;
        }
        public async Task<bool> SelectAccessoriesOption(SelectPhoneOption<ArmoryDeviceTransportModel> selection)
        {
            var deviceState = GetState();
            var session = deviceState?.GetSession();
            if (session != null)
            {

                // First records the caller's new selection in the global state under its
                // connection id.
                UpdateGlobalState(state => { state?.AccessoryOption?.UpdateOption(Context.ConnectionId, selection); });

                // Iterates over a copied list because entries are removed from the per-connection
                // lists inside the loop, which would otherwise break enumeration.
                foreach (var accessory in deviceState.AccessoryOption.SelectedOptions.SelectMany(x => x.Value).ToList())
                {
                    // An accessory is matched on both ZigbeeAddress and AssignedRoleId, so the
                    // same device assigned to a different role counts as a different entry.
                    var selectedAccessory =
                        selection.Selection.FirstOrDefault(x => x.ZigbeeAddress == accessory.ZigbeeAddress && x.AssignedRoleId == accessory.AssignedRoleId);
                    if (selectedAccessory == null)
                    {
                        // Any selected accessory, on any connection, that is missing from the
                        // incoming selection is removed from whichever connection's list holds it.
                        var foundDevice = deviceState.AccessoryOption.SelectedOptions.FirstOrDefault(x => x.Value.Any(acc => acc.ZigbeeAddress == accessory.ZigbeeAddress && acc.AssignedRoleId == accessory.AssignedRoleId));
                        foundDevice.Value.Remove(accessory);
                    }
                }

                // Writes the pruned accessory option back to the global state before broadcasting
                // it to every client.
                UpdateGlobalState(x => x.AccessoryOption = deviceState.AccessoryOption);

                Clients.All.UpdateAccessoryOptions(deviceState.AccessoryOption);

                return true;
            }
            return false;
        }
        #endregion Accessories
        #region Special Positions
        /// <summary>
        /// Returns null when there is no next mission, no state for the caller, or no special role
        /// is found.
        /// </summary>
        public async Task<List<GameModeTeamRoleTransportModel>> GetSpecialRoles()
        {
            if (NextMission == null)
                return null;


            var state = GetState();
            var session = state?.GetSession();
            if (state == null)
                return null;

            var selectedRoles = state?.RoleOption?.SelectedOptions;
            // Keeps non-Simple teams with a non-accessory role whose host device types equal 63623
            // as an int, then takes only those roles from them, again excluding
            // "GameModeTeamRole_Players".
            var specialRoles = NextMission.GameMode.GameModeTeams
                .Where(x => x.DisplayType != GameModeTeamDisplayType.Simple && x.GameModeTeamRoles.Any(r => (int)r.HostDeviceTypes == 63623 && r.RoleType != RoleType.Accessory))
                .SelectMany(x => x.GameModeTeamRoles).Where(role => role.RoleType != RoleType.Accessory && role.Name != "GameModeTeamRole_Players" && ((int)role.HostDeviceTypes == 63623)).ToList();

            // In PartyTime mode that result is replaced by every role of the team named "Judge
            // Dredd".
            if (NextMission.GameMode.Type == GameModeType.PartyTime)
                specialRoles = NextMission.GameMode.GameModeTeams.Where(x => x.Name == "Judge Dredd")
                    .SelectMany(x => x.GameModeTeamRoles).ToList();
            if (!specialRoles.Any())
                return null;
            
            var barracksSession = await _webApiService.GetFacilitySessionDay(session.SessionId, session.SessionDateTime);

            // The session day must be fetched first because its SessionMode selects the details;
            // when no day is returned, int.MaxValue cast to SessionMode is passed instead.
            var sessionDetails = await _webApiService.GetFacilitySessionDetails(session.SessionId, session.SessionDateTime,
                barracksSession?.SessionMode ?? (SessionMode)int.MaxValue);

            var unrankedSessionDetails = await _webApiService.GetUnrankedSessionDetails(session.SessionId);

            // Ranked session details are preferred; the unranked details are used only when the
            // ranked lookup returns null, and with neither the team list is empty.
            var details = (IFacilitySessionDetailTransportModel)sessionDetails ?? unrankedSessionDetails;
            var sessionTeams = details?.Teams.Select(x => new FacilitySessionTeamTransportModel(x, details)) ?? new List<FacilitySessionTeamTransportModel>();

            var assignableEquipments = new List<ArmoryDeviceTransportModel>();
            var assignablePlayers = new List<FacilitySessionPlayerTransportModel>();
            var specialRoleTransports = new List<GameModeTeamRoleTransportModel>();

            foreach (var role in specialRoles)
            {

                // When a mission team option links the role's game mode team to a facility session
                // team, only that team's players are offered for the role.
                var fsTeamId = state.MissionTeamOption.FirstOrDefault(x => x.GameModeTeamId == role.GameModeTeamId)?.FacilitySessionTeamId;
                if (fsTeamId != null)
                {
                    var thisTeam = sessionTeams.FirstOrDefault(x => x.FacilitySessionTeamId == fsTeamId);

                    var playerTransports = thisTeam.Players.Select(x => new FacilitySessionPlayerTransportModel(x)).ToList();

                    assignablePlayers.AddRange(playerTransports);

                    var roleTransport = 
                        new GameModeTeamRoleTransportModel(role,
                        PhoneOptionList<FacilitySessionPlayerTransportModel>.WithOptions(
                            SpecialRolePlayers, playerTransports, selectedRoles));

                    specialRoleTransports.Add(roleTransport);
                }
                else
                {
                    // Without such a link, the players of every session team become candidates for
                    // the role.
                    var playerTransports = sessionTeams.SelectMany(x => x.Players)
                        .Select(x => new FacilitySessionPlayerTransportModel(x)).ToList();

                    assignablePlayers.AddRange(playerTransports);

                    var roleTransport = 
                        new GameModeTeamRoleTransportModel(role,
                        PhoneOptionList<FacilitySessionPlayerTransportModel>.WithOptions(
                            SpecialRolePlayers, playerTransports, selectedRoles));

                    specialRoleTransports.Add(roleTransport);
                }
            }

            // The merged player list is deduplicated by HostAddress, so a player gathered for
            // several roles is listed once.
            var option = PhoneOptionList<FacilitySessionPlayerTransportModel>.WithOptions(
                SpecialRolePlayers, assignablePlayers.DistinctByCustom(x => x.HostAddress).ToList(), selectedRoles);

            UpdateState(x => x.RoleOption = option);

            // Every special role is returned with the same merged player list, which was also
            // saved as the caller's role option.
            var roles = specialRoles
                .Select(x => new GameModeTeamRoleTransportModel(x, option))
                .ToList();
            return roles;
        }

        #endregion Special Positions
        #endregion Options
    }

}
