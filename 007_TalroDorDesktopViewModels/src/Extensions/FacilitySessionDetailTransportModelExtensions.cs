/*
 * Turns a facility session's transport model into equipment-assignment view models. Reservations
 * with no team become reservation view models, and each team becomes a team view model holding its
 * own reservations. Both paths sort by group name and then user name. The command arguments are
 * set on every team view model unchanged, and the short GetTeams overload passes null for all of
 * them.
 */
using System.Collections.Generic;
using System.Linq;

using TalroDor.Web.Data.Helpers;
using TalroDor.Web.Data.TransferModels;

namespace TalroDor.Desktop.ViewModels.Extensions
{
    public static class FacilitySessionDetailTransportModelExtensions
    {
        #region Public methods

        public static IEnumerable<EquipmentAssignmentReservationViewModel> GetUnassignedReservations(this FacilitySessionDetailTransportModel model, bool includeUnpaid)
        {
            // A reservation counts as unassigned when FacilitySessionTeamId is null, and unpaid
            // ones are dropped unless includeUnpaid is true. The query is deferred, so it runs
            // again on each enumeration.
            var reservations = model.Reservations
                .Where(r => !r.FacilitySessionTeamId.HasValue && (includeUnpaid || r.OrderStatus.IsPaid()))
                .Select(r => new EquipmentAssignmentReservationViewModel(r))
                .OrderBy(x => x.GroupName)
                .ThenBy(x => x.UserName);

            return reservations;
        }

        public static IEnumerable<EquipmentAssignmentTeamViewModel> GetTeams(this FacilitySessionDetailTransportModel model, bool requiresSynced)
        {
            return model.GetTeams(requiresSynced, null, null, null, null, null, null);
        }

        public static IEnumerable<EquipmentAssignmentTeamViewModel> GetTeams(this FacilitySessionDetailTransportModel model, bool requiresSynced, System.Windows.Input.ICommand clearDeviceSyncCommand, System.Windows.Input.ICommand deleteTeamCommand, System.Windows.Input.ICommand setHostDeviceTeamCommand, System.Windows.Input.ICommand startManualSyncCommand, System.Windows.Input.ICommand startAssignDevicesCommand, System.Windows.Input.ICommand selectDevicesCommand)
        {
            // The lambda captures this counter and increments it once per team. A team gets true
            // for the third constructor argument when its 1-based position exceeds half the team
            // count under integer division. For example, with 5 teams 5/2 is 2, so teams 3 to 5
            // get true. ToList runs the projection once, so later enumeration does not advance the
            // counter.
            var teamNumber = 1;
            var teams = model.Teams
                .Select(t =>
                {
                    var result = new EquipmentAssignmentTeamViewModel(t, GetReservations(model, requiresSynced, t), teamNumber++ > model.Teams.Count / 2)
                    {
                        ClearDeviceSyncCommand = clearDeviceSyncCommand,
                        DeleteTeamCommand = deleteTeamCommand,
                        AddSelectedDevicesToTeamCommand = setHostDeviceTeamCommand,
                        StartDeviceManualSyncCommand = startManualSyncCommand,
                        AssignDevicesCommand = startAssignDevicesCommand,
                        SelectDevicesCommand = selectDevicesCommand
                    };

                    return result;
                })
                .ToList();

            return teams;
        }
        #endregion Public methods

        #region Private helpers

        private static IEnumerable<FacilitySessionReservationTransportModel> GetReservations(FacilitySessionDetailTransportModel model, bool requiresSynced, FacilitySessionTeamTransportModel t)
        {
            // Keeps only reservations whose team id equals this team's id; when requiresSynced is
            // true, it also drops those without HasSynced.
            var result = model.Reservations
                .Where(r =>
                    r.FacilitySessionTeamId == t.FacilitySessionTeamId &&
                    (!requiresSynced || r.HasSynced)
                )
                .OrderBy(x => x.GroupName).ThenBy(x => x.UserName);
            return result;
        }
        #endregion Private helpers
    }
}
