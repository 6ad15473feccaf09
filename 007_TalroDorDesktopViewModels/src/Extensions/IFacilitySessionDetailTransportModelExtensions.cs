/*
 * Routes a team lookup on a session interface to the concrete session type that has its own
 * GetTeams, passing requiresSynced through unchanged.
 */
using System;
using TalroDor.Common.Interfaces;
using TalroDor.Web.Data.Models;
using TalroDor.Web.Data.TransferModels;

namespace TalroDor.Desktop.ViewModels.Extensions
{
    public static class IFacilitySessionDetailTransportModelExtensions
    {
        public static System.Collections.Generic.IEnumerable<EquipmentAssignmentTeamViewModel> GetTeams(this IFacilitySessionDetailTransportModel model, bool requiresSynced)
        {
            // A null model or any other implementation fails both type checks and reaches the
            // InvalidOperationException below.
            if (model is FacilitySessionDetailTransportModel)
            {
                return ((FacilitySessionDetailTransportModel)model).GetTeams(requiresSynced);
            }

            if (model is UnrankedSession)
            {
                return ((UnrankedSession)model).GetTeams(requiresSynced);
            }

            throw new InvalidOperationException("GetTeams: Unknown Session Type");

        }
    }
}
