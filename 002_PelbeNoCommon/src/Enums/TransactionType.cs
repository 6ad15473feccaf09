/*
 * Classifies a transaction by payment method and whether it is a payment or refund, with explicit
 * numbers; members up to GiftTicketRefund (13) have localized display names and later ones have
 * none.
 */
using System.ComponentModel.DataAnnotations;
using PelbeNo.Common.Languages;

namespace PelbeNo.Common.Enums
{
    public enum TransactionType
    {
        [Display(
            Name = nameof(DisplayResources.Undefined),
            ResourceType = typeof(DisplayResources)
        )]
        Undefined = 0,

        [Display(
            Name = nameof(DisplayResources.CreditCardPresent),
            ResourceType = typeof(DisplayResources)
        )]
        CreditCardPresent = 1,

        [Display(
            Name = nameof(DisplayResources.CreditCardPresentRefund),
            ResourceType = typeof(DisplayResources)
        )]
        CreditCardPresentRefund = 2,

        [Display(
            Name = nameof(DisplayResources.CreditCardNotPresent),
            ResourceType = typeof(DisplayResources)
        )]
        CreditCardNotPresent = 3,

        [Display(
            Name = nameof(DisplayResources.CreditCardNotPresentRefund),
            ResourceType = typeof(DisplayResources)
        )]
        CreditCardNotPresentRefund = 4,

        [Display(
            Name = nameof(DisplayResources.CashPayment),
            ResourceType = typeof(DisplayResources)
        )]
        CashPayment = 5,

        [Display(
            Name = nameof(DisplayResources.CashRefund),
            ResourceType = typeof(DisplayResources)
        )]
        CashRefund = 6,

        [Display(
            Name = nameof(DisplayResources.GiftCard),
            ResourceType = typeof(DisplayResources)
        )]
        GiftCard = 7,

        /// <summary>
        /// No member takes 8: numbering skips from GiftCard (7) to LicensePayment (9), so a stored
        /// 8 casts to a value with no name.
        /// </summary>
        [Display(
            Name = nameof(DisplayResources.LicensePayment),
            ResourceType = typeof(DisplayResources)
        )]
        LicensePayment = 9,

        [Display(
            Name = nameof(DisplayResources.CouponDiscountNoPayment),
            ResourceType = typeof(DisplayResources)
        )]
        CouponDiscountNoPayment = 10,

        [Display(
            Name = nameof(DisplayResources.GiftCardRefund),
            ResourceType = typeof(DisplayResources)
        )]
        GiftCardRefund = 11,

        //DB TYPE NAME - Session Ticket
        [Display(
            Name = nameof(DisplayResources.SessionTicket),
            ResourceType = typeof(DisplayResources)
        )]
        GiftTicket = 12,

        //DB TYPE NAME - Session Ticket Refund
        [Display(
            Name = nameof(DisplayResources.SessionTicketRefund),
            ResourceType = typeof(DisplayResources)
        )]
        GiftTicketRefund = 13,

        // Members the other parts use; numbers after those already given.
        AutoRefundCreditCard = 14,
        AutoRefundGiftCard = 15,
        /// <summary>
        /// CASH (16) and Cash are one value, distinct from CashPayment (5), so a check against
        /// CashPayment won't match CASH.
        /// </summary>
        CASH = 16,
        CREDIT_CARD = 17,
        Cash = CASH,
        CashCustomPayment = 18,
        Check = 19,
        Credit = 20,
        CreditCardNumber = 21,
        /// <summary>
        /// CreditCardRefund (22) and CreditCardRefundSwipe (23) are separate from
        /// CreditCardPresentRefund (2) and CreditCardNotPresentRefund (4).
        /// </summary>
        CreditCardRefund = 22,
        CreditCardRefundSwipe = 23,
        CreditCardSwipe = 24,
        CreditCustomPayment = 25,
        DEBIT_CARD = 26,
        Debit = 27,
        Erb = 28,
        Free = 29,
        /// <summary>
        /// GIFT_CARD aliases GiftCard (7); because the names share a value, ToString or
        /// Enum.GetName may return either one for 7.
        /// </summary>
        GIFT_CARD = GiftCard,
        GiftCardCustomPayment = 30,
        GiftCardDebit = 31,
        Merchandise = 32,
        /// <summary>
        /// None is 33, not 0; a default-initialized value is Undefined.
        /// </summary>
        None = 33,
        /// <summary>
        /// The OnHold members (34 to 36) are distinct values, not aliases of CashCustomPayment
        /// (18), CreditCustomPayment (25) or GiftCardCustomPayment (30).
        /// </summary>
        OnHoldCashCustomPayment = 34,
        OnHoldCreditCustomPayment = 35,
        OnHoldGiftCardCustomPayment = 36,
        Other = 37,
        Paid = 38,
        StoreCredit = 39,
        StoreCreditRefund = 40,
        TipCreditCustomPayment = 41,
        Unknown = 42,
        VoidTipCreditCustomPayment = 43,
    }
}
