/*
 * Bundles one session's reservations and teams, copying both input sequences into lists at
 * construction and exposing them to interface callers as lists of their interface types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalroDor.Common.Interfaces;

namespace TalroDor.Web.Data.TransferModels
{
    public class FacilitySessionDetailTransportModel : IFacilitySessionDetailTransportModel
    {
        public FacilitySessionDetailTransportModel(
            Guid facilitySessionId,
            IEnumerable<FacilitySessionReservationTransportModel> reservations,
            IEnumerable<FacilitySessionTeamTransportModel> teams)
        {
            FacilitySessionId = facilitySessionId;
            // ToList takes a snapshot, so later changes to the source sequences are not seen; a
            // null sequence makes ToList throw.
            Reservations = reservations.ToList();
            Teams = teams.ToList();
        }

        public Guid FacilitySessionId { get; private set; }

        public List<FacilitySessionReservationTransportModel> Reservations { get; private set; }

        public List<FacilitySessionTeamTransportModel> Teams { get; private set; }

        /// <summary>
        /// Each read builds a new list over the same objects, so adding to or removing from the
        /// returned list leaves the stored list unchanged.
        /// </summary>
        List<IFacilitySessionTeamTransportModel> IFacilitySessionDetailTransportModel.Teams =>
            Teams.Select(x => (IFacilitySessionTeamTransportModel)x).ToList();

        List<IFacilitySessionPlayer> IFacilitySessionDetailTransportModel.Reservations =>
            Reservations.Select(x => (IFacilitySessionPlayer)x).ToList();
    }
}
