namespace PelbeNo.Common.Enums
{
    using System.ComponentModel.DataAnnotations;
    using PelbeNo.Common.Languages;

    /// <summary>
    /// Specifies known order statuses.
    /// </summary>
    public enum OrderStatus
    {
        /// <summary>
        /// Specifies an unpaid order.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.NotPaid))]
        UnPaid = 0,

        /// <summary>
        /// Specifies an paid order.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.Paid))]
        Paid = 1,

        /// <summary>
        /// Specifies an partially paid order.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.PartiallyPaid))]
        PartiallyPaid = 2,

        /// <summary>
        /// Specifies a refunded order.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.Refunded))]
        Refunded = 3,

        /// <summary>
        /// Specifies an external point of sale order.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.ExternalPOS))]
        PaidExternalPointOfSale = 4,

        /// <summary>
        /// Specifies a free order.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.Free))]
        PaidFree = 5,

        /// <summary>
        /// Specifies a partially paid order due to membership missing.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.PartiallyPaidMembershipMissing))]
        PartiallyPaidMembership = 6,

        // Members the other parts use; numbers after those already given.
        ADA = 7,
        Comped = 8,
        Complete = 9,
        FPS = 10,
        FreeFromCoupon = 11,
        PaidInCash = 12,
        PaidInFull = 13,
        Pending = 14,
        Reconciled = 15,
        Unconfirmed = 16,
        Ready = 17,
        PaidAndFinished = 18,
        Unpaid = UnPaid,

        // The reservation desk's statuses: the settled ones are the members above.
        PayNow = 19,
        PayWhenFinished = 20,
        NotPaidYet = UnPaid,
        NoCharge = PaidFree,
        CashPaid = PaidInCash,
        CreditCardPaid = Paid,
    }
}
