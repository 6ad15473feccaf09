/*
 * Link row that assigns a coupon group to a facility and has its own Guid key. Both foreign keys
 * are nullable and are mapped to the columns CouponGroup_Id and Facility_Id.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalroDor.Web.Data.Models
{
    public class CouponGroupFacility
    {
        public CouponGroupFacility()
        {
            Id = Guid.NewGuid();
        }

        [ForeignKey("CouponGroup")]
        [Column("CouponGroup_Id")]
        public Guid? CouponGroupId { get; set; }
        public CouponGroup CouponGroup { get; set; }

        [ForeignKey("Facility")]
        [Column("Facility_Id")]
        public Guid? FacilityId { get; set; }
        public Facility Facility { get; set; }

        [Key]
        [ScaffoldColumn(false)]
        public Guid Id { get; set; }
    }
}
