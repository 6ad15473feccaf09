using System.ComponentModel.DataAnnotations;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Common.Enums {
    /// <summary>
    /// Enumeration of payment methods.
    /// </summary>
    public enum PaymentMethod {
        /// <summary>
        /// Values are set explicitly. Code that relies on a number, such as 7 for GiftCard, changes
        /// meaning if members are renumbered. NotApplicable is 0, the default for an unset value.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = "NotApplicable")]
        NotApplicable = 0,
        /// <summary>
        /// Member has paid when enter their credit card.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = "CreditCard")]
        CreditCardManual = 1,

        /// <summary>
        /// Member has paid by swiping his credit card.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = "CreditCardSwipe")]
        CreditCardSwipe = 2,

        /// <summary>
        /// Member has paid by enter a reservation code.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = "ReservationCode")]
        ReservationCode = 3,

        /// <summary>
        /// Member has paid by the front desk attended.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = "FrontDesk")]
        FrontDesk = 4,

        /// <summary>
        /// Paid by manger override.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = "ManagerPaymentOverride")]
        ManagerPaymentOverride = 5,

        /// <summary>
        /// Member did not pay and played a free session.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = "FreeSession")]
        FreeSession = 6,

        /// <summary>
        /// Member paid with gift card
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = "GiftCard")]
        GiftCard = 7,

        /// <summary>
        /// Paid by credit card.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = "CreditCard")]
        Credit = 8,

        /// <summary>
        /// Paid by debit card.
        /// </summary>
        Debit = 9,

        /// <summary>
        /// Paid in cash at the front counter.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = "Cash")]
        FrontCounterCash = 10,

        /// <summary>
        /// Paid by check at the front counter.
        /// </summary>
        FrontCounterCheck = 11,

        /// <summary>
        /// Paid by a service coupon or other fees.
        /// </summary>
        ServiceCouponOrOtherFees = 12,

        /// <summary>
        /// Paid by a service coupon or other fees together with a gift card.
        /// </summary>
        ServiceCouponOrOtherFeesAndGiftCard = 13,

        // The names the reservation models use for the members above.
        None = NotApplicable,
        Manual = CreditCardManual,
        Swipe = CreditCardSwipe,
        ManagerOverride = ManagerPaymentOverride
    }
}
