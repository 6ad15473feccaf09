/*
 * Records how a transaction was paid for, with explicit values 0 to 19; only the first seven carry
 * localized display names from DisplayResources.
 */
using System.ComponentModel.DataAnnotations;
using PelbeNo.Common.Languages;

namespace PelbeNo.Common.Enums
{
    public enum TransactionPaymentSource
    {
        [Display(
            Name = nameof(DisplayResources.NotPaid),
            ResourceType = typeof(DisplayResources)
        )]
        NotPaid = 0,

        [Display(
            Name = nameof(DisplayResources.FrontCounter),
            ResourceType = typeof(DisplayResources)
        )]
        FrontCounter = 1,

        [Display(Name = nameof(DisplayResources.Kiosk), ResourceType = typeof(DisplayResources))]
        Kiosk = 2,

        [Display(Name = nameof(DisplayResources.Online), ResourceType = typeof(DisplayResources))]
        Online = 3,

        [Display(
            Name = nameof(DisplayResources.ReservationCode),
            ResourceType = typeof(DisplayResources)
        )]
        ReservationCode = 4,

        [Display(
            Name = nameof(DisplayResources.Manager),
            ResourceType = typeof(DisplayResources)
        )]
        Manager = 5,

        /// <summary>
        /// OnlineRecurring reuses the Online display text, so both show the same label though their
        /// values differ (3 and 6).
        /// </summary>
        [Display(Name = nameof(DisplayResources.Online), ResourceType = typeof(DisplayResources))]
        OnlineRecurring = 6,

        // Members the other parts use; numbers after those already given.
        Card = 7,
        /// <summary>
        /// From Card (7) on, members have no Display attribute, and POS (15) and PointOfSale (16)
        /// are separate values, not aliases.
        /// </summary>
        Cash = 8,
        Check = 9,
        CreditCard = 10,
        GiftCard = 11,
        Giveaway = 12,
        ManagerOverride = 13,
        /// <summary>
        /// None is 14, not 0; a default-initialized value is NotPaid.
        /// </summary>
        None = 14,
        POS = 15,
        PointOfSale = 16,
        StoredPaymentMethod = 17,
        Unknown = 18,
        Voucher = 19,
    }
}
