/*
 * Builds view models from a facility session's detail model by filtering and sorting its
 * reservations. Reservations with no team id count as unassigned, and each team gets the
 * reservations whose team id matches its own. Both lists are ordered by group name, then by user
 * name. The shorter overloads pass null for every command, so the view models they build carry no
 * commands.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

using TalroDor.Web.Data.Helpers;
using TalroDor.Web.Data.TransferModels;

namespace TalroDor.Windows.ViewModels.Extensions
{
    public static class FacilitySessionDetailTransportModelExtensions
    {
        public static IEnumerable<FacilitySessionReservationViewModel> GetUnassignedReservations(this FacilitySessionDetailTransportModel model, bool includeUnpaid)
        {
            return GetUnassignedReservations(model, includeUnpaid, null);
        }

        /// <summary>
        /// Paid status is checked only when includeUnpaid is false. The query is deferred, so it
        /// runs each time the result is enumerated and sees later changes to model.Reservations.
        /// </summary>
        public static IEnumerable<FacilitySessionReservationViewModel> GetUnassignedReservations(this FacilitySessionDetailTransportModel model, bool includeUnpaid, ICommand removeDeviceFromTeamCommand)
        {
            return model.Reservations.Where(r => r.FacilitySessionTeamId.HasValue == false && (includeUnpaid || r.OrderStatus.IsPaid())).Select(r => new FacilitySessionReservationViewModel(r, removeDeviceFromTeamCommand)).OrderBy(x => x.GroupName).ThenBy(x => x.UserName);
        }

        public static IEnumerable<FacilitySessionTeamViewModel> GetTeams(this FacilitySessionDetailTransportModel model, bool requiresSynced)
        {
            return GetTeams(model, requiresSynced, null, null, null, null, null);
        }

        /// <summary>
        /// Every team view model gets the same command instances. GetReservations runs per team as
        /// Select is enumerated, so nothing is built until the caller iterates the result.
        /// </summary>
        public static IEnumerable<FacilitySessionTeamViewModel> GetTeams(this FacilitySessionDetailTransportModel model, bool requiresSynced, ICommand removeDeviceFromTeamCommand, ICommand clearDeviceSyncCommand, ICommand deleteTeamCommand, ICommand setHostDeviceTeamCommand, ICommand startManualSyncCommand)
        {
            return model.Teams.Select(
                t =>
                new FacilitySessionTeamViewModel(t, GetReservations(model, requiresSynced, t))
                    {
                        RemoveDeviceFromTeamCommand = removeDeviceFromTeamCommand,
                        ClearDeviceSyncCommand = clearDeviceSyncCommand,
                        DeleteTeamCommand = deleteTeamCommand,
                        SetHostDeviceTeamCommand = setHostDeviceTeamCommand,
                        StartDeviceManualSyncCommand = startManualSyncCommand
                    });
        }

        private static IEnumerable<FacilitySessionReservationTransportModel> GetReservations(FacilitySessionDetailTransportModel model, bool requiresSynced, FacilitySessionTeamTransportModel t)
        {
            // When requiresSynced is true, only reservations that have synced are kept. A team
            // that no reservation points to gets an empty sequence.
            return model.Reservations.Where(r => r.FacilitySessionTeamId == t.FacilitySessionTeamId && (!requiresSynced || r.HasSynced)).OrderBy(x => x.GroupName).ThenBy(x => x.UserName);
        }
    }
}
