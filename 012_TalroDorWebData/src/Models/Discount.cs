/*
 * Describes a discount a company offers, decides whether it applies at a facility at a given time
 * and to a given inventory item, and computes how much it takes off a line. The two IsValidFor
 * overloads are separate gates (where and when, then which item), and GetRawDiscount does the
 * arithmetic afterwards, clamping the result to the line total. The three collection properties
 * hold the facility, item and category links that those checks search.
 */
using TalroDor.Web.Data.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using PelbeNo.Common.Enums;
using TalroDor.Web.FrostyApi.Data.Common.Enums;
using PelbeNo.Common.Extensions;

namespace TalroDor.Web.Data.Models
{
    public class Discount
    {
        #region Constants/Readonly

        /// <summary>
        /// Amount per unit taken off by AutoGroupDiscount, which ignores Value.
        /// </summary>
        private const decimal AutoGroupDiscountValue = 5;

        #endregion

        #region Constructors

        public Discount()
        {
            // The key is generated here, so a new discount has an Id before it is saved.
            Id = Guid.NewGuid();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Checks run in the facility's local time, so StartDateTime and EndDateTime are compared
        /// as local values; both bounds are inclusive, so a start equal to now still passes.
        /// </summary>
        public bool IsValidFor(Guid facilityId, DateTime utcDateTime, TimeZoneInfo timeZoneInfo)
        {
            var now = utcDateTime.ConvertTimeFromUtcIgnoreDst(timeZoneInfo);
            // The DayOfWeek flags must contain today's flag, so a discount with no day flags set
            // never passes.
            if (!DayOfWeek.HasFlag(now.DayOfWeek.ToFlag()))
            return false;

            // A discount that is not company wide needs an entry in DiscountFacilities for this
            // exact facility.
            if (!IsCompanyWide && !DiscountFacilities.Any(x => x.FacilityId == facilityId))
            return false;

            if (StartDateTime.HasValue && StartDateTime.Value > now)
            return false;

            if (EndDateTime.HasValue && EndDateTime.Value < now)
            return false;

            return true;
        }

        /// <summary>
        /// A null item yields false; otherwise the item matches when it is listed directly or when
        /// its category is listed.
        /// </summary>
        public bool IsValidFor(InventoryItem inventoryItem)
        {
            if (inventoryItem == null)
                return false;

            return DiscountInventoryItems.Any(x => x.InventoryItemId == inventoryItem.Id) || DiscountInventoryCategories.Any(x => x.InventoryCategoryId == inventoryItem.InventoryCategoryId);
        }

        /// <summary>
        /// Example: price 20 and quantity 3 give a total of 60; Percentage with Value 10 gives 6,
        /// Fixed with Value 2.5 gives 7.5, and AutoGroupDiscount gives 15.
        /// </summary>
        public decimal GetRawDiscount(decimal itemPrice, decimal quantity)
        {
            decimal discountToApply;
            switch (Type)
            {
                case DiscountType.Percentage:
                    var itemTotal = itemPrice * quantity;
                    discountToApply = ((decimal)Value * itemTotal) / 100;
                    break;

                case DiscountType.Fixed:
                    discountToApply = (decimal)Value * quantity;
                    break;

                case DiscountType.AutoGroupDiscount:
                    discountToApply = AutoGroupDiscountValue * quantity;
                    break;

                // SessionTicket and any unlisted type throw, so callers should only pass a type
                // that IsSelectableOverrideDiscount accepts.
                case DiscountType.SessionTicket:
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // The result never exceeds the line total and is never negative: Fixed with Value 30
            // on one item priced 20 gives 20, and a negative Value gives 0.
            return Math.Max(decimal.Zero, Math.Min(itemPrice * quantity, discountToApply));
        }

        #endregion

        #region Identifiers

        [Key]
        [ScaffoldColumn(false)]
        public Guid Id { get; set; }

        public string Name { get; set; }

        public double Value { get; set; }

        /// <summary>
        /// True only for Fixed and Percentage, which are the types that use Value.
        /// </summary>
        public bool IsFixedOrPercentage => Type == DiscountType.Fixed || Type == DiscountType.Percentage;

        #endregion

        #region Navigation Props

        [ForeignKey(nameof(Company))]
        public Guid CompanyId { get; set; }
        public virtual Company Company { get; set; }

        [ForeignKey(nameof(Owner))]
        public int OwnerId { get; set; }
        public virtual User Owner { get; set; }

        public bool IsCompanyWide { get; set; }
        public DiscountType Type { get; set; }
        public DayOfWeekFlag DayOfWeek { get; set; }
        public DateTime? StartDateTime { get; set; }
        public DateTime? EndDateTime { get; set; }
        public DateTime? CreatedDateTime { get; set; }

        public bool RequiresManager { get; set; }

        public virtual ICollection<DiscountInventoryItem> DiscountInventoryItems { get; set; }

        public virtual ICollection<DiscountInventoryCategory> DiscountInventoryCategories { get; set; }

        public virtual ICollection<DiscountFacility> DiscountFacilities { get; set; }

        #endregion

        #region Helpers

        /// <summary>
        /// Fixed, Percentage and AutoGroupDiscount return true; SessionTicket and every other type
        /// return false.
        /// </summary>
        public bool IsSelectableOverrideDiscount()
        {
            switch (Type)
            {
                case DiscountType.Fixed:
                case DiscountType.Percentage:
                case DiscountType.AutoGroupDiscount:
                    return true;

                case DiscountType.SessionTicket:
                    return false;

                default:
                    return false;
            }
        }

        #endregion
    }
}
