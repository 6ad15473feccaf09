/*
 * Builds the same equipment-assignment view models as the facility session path, but from an
 * UnrankedSession entity. Groups marked deleted are skipped, and players with no team count as
 * unassigned. Each unranked team is wrapped in a FacilitySessionTeamTransportModel so
 * EquipmentAssignmentTeamViewModel can take it, with IsRankedSession set to false.
 */
using System.Collections.Generic;
using System.Linq;
using TalroDor.Web.Data.Models;

namespace TalroDor.Desktop.ViewModels.Extensions
{
    public static class UnrankedSessionExtensions
    {
        #region Public methods

        public static IEnumerable<EquipmentAssignmentReservationViewModel> GetUnassignedReservations(this UnrankedSession model)
        {
            // Unlike the facility version, no sorting is applied: players appear in group order,
            // then in each group's player order.
            return model.UnrankedSessionGroups
                .Where(x => !x.IsDeleted)
                .SelectMany(x => x.UnrankedSessionGroupPlayers.Where(p => !p.UnrankedSessionTeamId.HasValue))
                .Select(usgp => new EquipmentAssignmentReservationViewModel(usgp));
        }

        public static IEnumerable<EquipmentAssignmentTeamViewModel> GetTeams(this UnrankedSession model, bool requiresSynced)
        {
            return model.GetTeams(requiresSynced, null, null, null, null, null, null);
        }

        public static IEnumerable<EquipmentAssignmentTeamViewModel> GetTeams(this UnrankedSession model, bool requiresSynced, System.Windows.Input.ICommand clearDeviceSyncCommand, System.Windows.Input.ICommand deleteTeamCommand, System.Windows.Input.ICommand setHostDeviceTeamCommand, System.Windows.Input.ICommand startManualSyncCommand, System.Windows.Input.ICommand startAssignDevicesCommand, System.Windows.Input.ICommand selectDevicesCommand)
        {
            var teamNumber = 1;
            var teams = model.UnrankedSessionTeams
                .Select(x =>
                {
                    // The id, name, color and session date come from the unranked team and its
                    // session; the last argument is passed as null.
                    var facilitySessionTeamTransportModel = new Web.Data.TransferModels.FacilitySessionTeamTransportModel(x.Id, model.Id, x.Name, x.TeamColor, model.SessionDate, null);
                    var reservations = model.GetReservations(x.Id, requiresSynced);

                    // Uses the same half split as the facility version: with 4 teams, 4/2 is 2, so
                    // teams 3 and 4 get true.
                    var result = new EquipmentAssignmentTeamViewModel(facilitySessionTeamTransportModel, reservations, teamNumber++ > model.UnrankedSessionTeams.Count / 2)
                    {
                        ClearDeviceSyncCommand = clearDeviceSyncCommand,
                        DeleteTeamCommand = deleteTeamCommand,
                        AddSelectedDevicesToTeamCommand = setHostDeviceTeamCommand,
                        StartDeviceManualSyncCommand = startManualSyncCommand,
                        AssignDevicesCommand = startAssignDevicesCommand,
                        SelectDevicesCommand = selectDevicesCommand,
                        IsRankedSession = false
                    };

                    return result;
                })
                .ToList();

            return teams;
        }

        #endregion Public methods

        #region Private helpers
        private static IEnumerable<Web.Data.TransferModels.FacilitySessionReservationTransportModel> GetReservations(this UnrankedSession model, System.Guid teamId, bool requiresSynced)
        {
            // Here synced means the player has a non-empty HostAddress. Players in deleted groups
            // are excluded even when their team id matches, and each match is converted to a
            // reservation transport model lazily.
            var reservations = model.UnrankedSessionGroups
                .Where(x => !x.IsDeleted)
                .SelectMany(x => x.UnrankedSessionGroupPlayers)
                .Where(x =>
                    x.UnrankedSessionTeamId == teamId &&
                    (!requiresSynced || !string.IsNullOrEmpty(x.HostAddress))
                )
                .Select(x => new Web.Data.TransferModels.FacilitySessionReservationTransportModel(x));

            return reservations;
        }
        #endregion Private helpers
    }
}
