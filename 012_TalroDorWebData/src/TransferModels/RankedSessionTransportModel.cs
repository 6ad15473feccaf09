/*
 * Summarizes one session's time, match player ids and reservation code usage; MatchPlayerIds
 * starts as an empty list.
 */
using System;
using System.Collections.Generic;

namespace TalroDor.Web.Data.TransferModels
{
    public class RankedSessionTransportModel
    {
        public RankedSessionTransportModel()
        {
            MatchPlayerIds = new List<int>();
        }

        public DateTime SessionDateTime { get; set; }

        public List<int> MatchPlayerIds { get; set; }
        public int TotalReservationCodeSlots { get; set; }
        public int UsedReservationCodeSlots { get; set; }
        /// <summary>
        /// Not clamped at zero. For example, 10 slots with 7 used gives 3, and TotalTickets adds
        /// reservations without codes, so 4 more gives 14.
        /// </summary>
        public int UnusedReservationCodes => TotalReservationCodeSlots - UsedReservationCodeSlots;
        public int ReservationsWithoutCodes { get; set; }
        public int TotalTickets => ReservationsWithoutCodes + TotalReservationCodeSlots;
    }
}
