/*
 * Supports a SignalR hub that keeps phones and the desktop's shared mission state in step. One
 * helper brings a phone's device online, calling its connect step on the UI thread unless the
 * device is already online or assigned. Another fills the global state's mission team choices from
 * a phone state's equipment-assignment picks, giving every connected phone an empty pick where a
 * team has none. When there are exactly two teams and two distinct picks, it also pre-selects
 * them. The team list is written to global state before the per-team picks that index into it.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalroDor.Common.Interfaces;
using TalroDor.Data;
using TalroDor.Mobile.Common;
using TalroDor.Mobile.Common.Data;
using TalroDor.Mobile.Common.Services;
using Microsoft.AspNet.SignalR;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Services;

using TalroDor.Web.Data.Client;
using PelbeNo.Windows.Utility;

namespace TalroDor.Desktop.ViewModels.Mobile.Services
{
    public partial class IcePhoneHub : Hub<IIcePhoneHubClient>
    {
        #region Private Methods

        /// <summary>
        /// Returns true when the phone's device is online, whether it was already or
        /// ProcessConnection succeeds; an assigned device returns false without trying to connect.
        /// </summary>
        private async Task<bool> UpdateConnection(string phoneId)
        {
            var device = _automationService.FindDevice(phoneId);

            if (device?.Status == MobileDeviceAcceptedStatus.Online)
            {
                return true;
            }
            
            if (device?.Status == MobileDeviceAcceptedStatus.Assigned)
            {
                return false;
            }

            if (device?.Status != MobileDeviceAcceptedStatus.Assigned)
            {
                // ProcessConnection runs through UiThread.InvokeWithResult, so the connect step
                // happens on the UI thread and its bool result is awaited here.
                return await UiThread.InvokeWithResult(device.ProcessConnection);                
            }
            
            return false;
        }

        /// <summary>
        /// Returns true only after pre-selecting picks for both mission teams. A null state, or a
        /// next mission that needs explicit mission team assignment, returns false at once. When
        /// the two-and-two check fails, the team list has still been written to global state.
        /// </summary>
        private async Task<bool> LoadEquipmentAssignmentTeams(PhoneState state)
        {
            if (state == null || NextMission.RequiresMissionTeamAssignment)
            {
                return false;
            }

            // Each selected option maps a phone connection id to the teams that phone picked.
            var tempTeamList = state.EquipmentAssignmentTeamOption?.SelectedOptions?.ToList();

            var eaTeamList = new List<KeyValuePair<string, TalroDor.Mobile.Common.Data.FacilitySessionTeamTransportModel>>();

            tempTeamList?.ForEach(x =>
            {
                // Entries are deduplicated by their first team's id. If phones A and B both pick
                // team 5, only A's entry is kept, the count stays at one and nothing is
                // pre-selected. Entries with no teams add nothing.
                if (eaTeamList.Any(y => y.Value.FacilitySessionTeamId == x.Value.FirstOrDefault()?.FacilitySessionTeamId))
                    return;
                // A single-team entry is kept as is; a multi-team entry is merged into one model
                // that keeps the first team's id and the connection that picked it.
                if (x.Value.Count == 1 && x.Value.FirstOrDefault() != null)
                eaTeamList.Add(new KeyValuePair<string, TalroDor.Mobile.Common.Data.FacilitySessionTeamTransportModel>(x.Key, x.Value.First()));
                else if (x.Value.Count > 1 && x.Value.FirstOrDefault() != null)
                    eaTeamList.Add(new KeyValuePair<string, TalroDor.Mobile.Common.Data.FacilitySessionTeamTransportModel>(
                        x.Key, new TalroDor.Mobile.Common.Data.FacilitySessionTeamTransportModel()
                        {
                            FacilitySessionTeamId = x.Value.FirstOrDefault().FacilitySessionTeamId,
                            PhoneConnectionId = x.Key
                        }));
            });
   
            // Only game mode teams whose display type is not None become mission teams. Each keeps
            // the picks already in the state for its game mode team id, or starts from
            // GetConnectedConnections.
            var teams = NextMission.GameMode.GameModeTeams.Where(x => x.DisplayType != GameModeTeamDisplayType.None)
                .Select(x => new TalroDor.Mobile.Common.Data.MissionTeamTransportModel(x, state.MissionTeamOption?
                    .FirstOrDefault(team=> team.GameModeTeamId == x.Id)?.SelectedTeams ?? GetConnectedConnections(), new List<HostDeviceTransportModel>())).ToList();

            UpdateGlobalState(globalState =>
            {
              globalState.MissionTeamOption=teams;
            });

            // Both conditions must hold: with exactly two visible teams and two distinct
            // equipment-assignment entries, the first entry becomes the first mission team's pick
            // and the second the second's, each under the connection that picked it.
            if (teams.Count == 2 && eaTeamList.Count == 2)
            {
                // If A picked team 5 and B picked team 7, the first mission team records team 5
                // under A's connection id and the second records team 7 under B's.
                var firstSelection = new SelectPhoneOption<TalroDor.Mobile.Common.Data.FacilitySessionTeamTransportModel>(0, new List<TalroDor.Mobile.Common.Data.FacilitySessionTeamTransportModel>() { eaTeamList[0].Value });

                UpdateGlobalState(globalState =>
                {
                        globalState.MissionTeamOption[0].SelectedTeams.UpdateOption(eaTeamList[0].Key, firstSelection);
                });

                var secondSelection = new SelectPhoneOption<TalroDor.Mobile.Common.Data.FacilitySessionTeamTransportModel>(0, new List<TalroDor.Mobile.Common.Data.FacilitySessionTeamTransportModel>() { eaTeamList[1].Value });

                UpdateGlobalState(globalState =>
                {
                        globalState.MissionTeamOption[1].SelectedTeams.UpdateOption(eaTeamList[1].Key, secondSelection);
                });

                return true;

            }
            return false;
        }

        /// <summary>
        /// A mission team that no phone has picked for yet starts with an empty pick for every
        /// connected phone.
        /// </summary>
        private PhoneOptionList<TalroDor.Mobile.Common.Data.FacilitySessionTeamTransportModel> GetConnectedConnections()
        {
            // Only devices with IsConnected set get an entry, and ToDictionary throws if two of
            // them share a ConnectionId.
            return new PhoneOptionList<TalroDor.Mobile.Common.Data.FacilitySessionTeamTransportModel>(
                new List<TalroDor.Mobile.Common.Data.FacilitySessionTeamTransportModel>(),
                Data.MobileDeviceManager.ConnectedDevices.Where(x => x.IsConnected)
                    .ToDictionary(x => x.ConnectionId, x => new List<TalroDor.Mobile.Common.Data.FacilitySessionTeamTransportModel>()));
        }

        #endregion
    }
}
