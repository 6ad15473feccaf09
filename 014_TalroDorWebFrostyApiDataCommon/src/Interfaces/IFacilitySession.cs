/*
 * A bookable session definition at a facility field: session type, optional category and
 * discounts, cost, length, start and optional end date, slot limits and the linked inventory item.
 */
using System;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.FrostyApi.Data.Common.Interfaces
{
    public interface IFacilitySession
    {
        Guid Id { get; set; }
        int? OwnerId { get; set; }
        Guid FacilityFieldId { get; set; }

        Guid FacilitySessionTypeId { get; set; }

        Guid? CompanySessionCategoryId { get; set; }

        Guid? AutoDiscountId { get; set; }
        int? AutoDiscountOwnerId { get; set; }

        Guid? MembershipDiscountId { get; set; }

        string Name { get; set; }

        decimal Cost { get; set; }

        /// <summary>
        /// A TimeSpan tick is 100 ns, so 30 minutes is 18,000,000,000 ticks.
        /// </summary>
        long DurationTickCount { get; set; }

        TimeSpan Duration { get; }

        DateTime StartDateTime { get; set; }
        /// <summary>
        /// Nullable, so a session may have no end date.
        /// </summary>
        DateTime? EndDate { get; set; }

        int MinimumSlotCount { get; set; }
        int MaximumSlotCount { get; set; }

        Guid InventoryItemId { get; set; }

        bool IsDeleted { get; set; }

        bool IsValidDate(DateTime sessionDate);
    }
}
