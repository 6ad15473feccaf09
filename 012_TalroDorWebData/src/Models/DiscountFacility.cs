using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using TalroDor.Web.FrostyApi.Data.Common.Interfaces;

namespace TalroDor.Web.Data.Models
{
    /// <summary>
    /// Links a discount to a facility it applies to, with a composite key (DiscountId, FacilityId).
    /// </summary>
    public class DiscountFacility : IDiscountFacility
    {
        [Key]
        [Column(Order = 1)]
        [ForeignKey("Discount")]
        public Guid DiscountId { get; set; }
        public virtual Discount Discount { get; set; }

        [Key]
        [Column(Order = 2)]
        [ForeignKey("Facility")]
        public Guid FacilityId { get; set; }
        public virtual Facility Facility { get; set; }
    }
}
