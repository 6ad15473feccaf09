/*
 * Links a player id to a facility session id and a match start time.
 */
using System;

namespace TalroDor.Web.Data.TransferModels
{
    public class MatchPlayerReservationTransportModel
    {
        public DateTime MatchStartDateTime { get; set; }

        public Guid FacilitySessionId { get; set; }

        public int PlayerId { get; set; }
    }
}
