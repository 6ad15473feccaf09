/*
 * Records when an automatic email of a given coupon group type was last sent for a facility.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using TalroDor.Web.Data.Enums;
using TalroDor.Web.FrostyApi.Data.Common.Enums;

namespace TalroDor.Web.Data.Models
{
    public class FacilityAutoEmailLog
    {
        public FacilityAutoEmailLog()
        {
            Id = Guid.NewGuid();
            // LastSentDateTime defaults to the construction time in UTC, so a new entry means the
            // email was sent now.
            LastSentDateTime = DateTime.UtcNow;
        }

        /// <summary>
        /// Chains to the parameterless constructor so the Id and send time are set before the
        /// facility and type are assigned.
        /// </summary>
        public FacilityAutoEmailLog(CouponGroupType couponGroupType, Guid facilityId)
            : this()
        {
            FacilityId = facilityId;
            CouponGroupType = couponGroupType;
        }

        public CouponGroupType CouponGroupType { get; set; }

        [ForeignKey(nameof(Facility))]
        public Guid FacilityId { get; set; }

        public virtual Facility Facility { get; set; }

        [Key]
        [ScaffoldColumn(false)]
        public Guid Id { get; set; }

        public DateTime LastSentDateTime { get; set; }
    }
}
