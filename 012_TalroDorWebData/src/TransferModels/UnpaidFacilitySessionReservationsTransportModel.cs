/*
 * Pairs a session day with a set of facility session reservations, as a settable record.
 */
using TalroDor.Web.Data.Models;
using System.Collections.Generic;

namespace TalroDor.Web.Data.TransferModels
{
    public class UnpaidFacilitySessionReservationsTransportModel
    {
        public IEnumerable<FacilitySessionReservation> UnpaidFacilitySessionReservations { get; set; }
        public FacilitySessionDayTransportModel FacilitySessionDay { get; set; }
    }
}
