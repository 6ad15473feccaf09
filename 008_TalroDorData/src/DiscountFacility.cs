/*
 * Links a discount to one facility it applies to, as an Entity Framework row keyed on both ids; it
 * is built empty by the data layer or copied from the Web.Data.Models record of the same name.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalroDor.Data
{
    /// <summary>
    /// A facility a discount applies to (table dbo.DiscountFacilities).
    /// </summary>
    public class DiscountFacility
    {
        public DiscountFacility() { }

        public DiscountFacility(Web.Data.Models.DiscountFacility discountFacility)
        {
            DiscountId = discountFacility.DiscountId;
            FacilityId = discountFacility.FacilityId;
        }

        /// <summary>
        /// DiscountId and FacilityId together form the key, so a discount can be tied to a given
        /// facility only once.
        /// </summary>
        [Key, Column(Order = 1), ForeignKey(nameof(Discount))]
        public Guid DiscountId { get; set; }
        public virtual Discount Discount { get; set; }

        [Key, Column(Order = 2)]
        public Guid FacilityId { get; set; }
    }
}
