/*
 * Request data for booking a facility session: charges, player and owner ids, date, quantity,
 * group and customer details, difficulty, and applied coupon codes.
 */
using System;
using System.Collections.Generic;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.Data.TransferModels
{
    public class ProcessReservationRequestTransportModel
    {
        public ChargeDetailsTransportModel ChargeDetails { get; set; }
        public Nullable<int> PlayerId { get; set; }
        public Nullable<int> OwnerId { get; set; }
        public Guid FacilitySessionId { get; set; }
        public DateTime SessionDate { get; set; }
        public Int32 Quantity { get; set; }
        public String GroupName { get; set; }
        public String CustomerEmailAddress { get; set; }
        public String CustomerNotes { get; set; }
        public DifficultyFlag DifficultyFlag { get; set; }
        public IEnumerable<String> AppliedCouponCodes { get; set; }
    }
}
