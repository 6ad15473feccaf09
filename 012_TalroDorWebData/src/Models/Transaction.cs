/*
 * Payment record attached to an order and optionally to a shift. It holds the amount, the card and
 * gateway details, and a signature image. Type drives both the readable Description and the refund
 * rules in MarkRefunded. Refunding a transaction changes its Type in place, so the same row then
 * reads as a refund.
 */
using TalroDor.Common.Enums;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;

namespace TalroDor.Web.Data.Models
{
    public class Transaction
    {
        /// <summary>
        /// Each new transaction gets its own Guid key. Loading a saved row replaces it.
        /// </summary>
        public Transaction()
        {
            Id = Guid.NewGuid();
        }

        [Key, ScaffoldColumn(false)]
        public Guid Id { get; set; }

        [ForeignKey("Order")]
        public Guid OrderId { get; set; }

        public virtual Order Order { get; set; }

        /// <summary>
        /// Nullable, so a transaction can exist without being tied to any shift.
        /// </summary>
        [ForeignKey("Shift")]
        public Guid? ShiftId { get; set; }

        public virtual Shift Shift { get; set; }

        public DateTime DateTime { get; set; }

        public string TransactionIdentifier { get; set; }

        public decimal Amount { get; set; }

        /// <summary>
        /// Only used by Description for card numbers, card refunds and gift cards. When it is empty
        /// those texts end with nothing after the label.
        /// </summary>
        public string LastFourDigits { get; set; }

        public string CardHoldersName { get; set; }

        public TransactionType Type { get; set; }

        public TransactionPaymentSource PaymentSource { get; set; }

        public CurrencyType CurrencyType { get; set; }

        public GatewayPaymentSource GatewayPaymentSource { get; set; }
        
        public string ApplicationIdentifier { get; set; }

        public string ApplicationCryptogramType { get; set; }

        public string ApplicationCrptogramValue { get; set; }

        public string CardType { get; set; }

        public CreditCardEntryMethodType CreditCardEntryMethodType { get; set; }

        public CreditCardVerificationMethod CreditCardVerificationMethod { get; set; }

        public string RemainingBalance { get; set; }

        public string ApprovalCode { get; set; }

        public byte[] SignatureImage { get; set; }

        /// <summary>
        /// Maps Type to display text. Types without a case, such as StoreCredit, StoreCreditRefund
        /// and AutoRefundGiftCard, return "Undefined".
        /// </summary>
        public string Description
        {
            get
            {
                switch (Type)
                {
                    case TransactionType.CreditCardSwipe:
                        return "Credit Card Swipe";
                    case TransactionType.CreditCardRefundSwipe:
                        return "Credit Card Refund Swipe";
                    case TransactionType.CreditCardNumber:
                        return $"Credit Card Ending {LastFourDigits}";
                    case TransactionType.CreditCardRefund:
                    case TransactionType.AutoRefundCreditCard:
                        return $"Credit Card Refund Ending {LastFourDigits}";
                    case TransactionType.Cash:
                        return "Cash";
                    case TransactionType.CashRefund:
                        return "Cash Refund";
                    case TransactionType.GiftCard:
                        return $"Gift Card {LastFourDigits}";
                    default:
                        return "Undefined";
                }
            }
        }

        /// <summary>
        /// Hands DateTime to the ConvertTimeFromUtc extension with the given zone, so the stored
        /// value is treated as UTC.
        /// </summary>
        public DateTime GetDateTimeLocal(TimeZoneInfo timeZoneInfo)
        {
            return DateTime.ConvertTimeFromUtc(timeZoneInfo);
        }

        /// <summary>
        /// Switches a sale type to its refund type, for example Cash becomes CashRefund. Any other
        /// type, including refund types, is left unchanged, so calling it twice makes no further
        /// change.
        /// </summary>
        public void MarkRefunded()
        {
            switch (Type)
            {
                case TransactionType.Cash:
                    Type = TransactionType.CashRefund;
                    break;
                case TransactionType.CreditCardNumber:
                    Type = TransactionType.CreditCardRefund;
                    break;
                case TransactionType.CreditCardSwipe:
                    Type = TransactionType.CreditCardRefundSwipe;
                    break;
                case TransactionType.GiftCard:
                    Type = TransactionType.AutoRefundGiftCard;
                    break;
                case TransactionType.StoreCredit:
                    Type = TransactionType.StoreCreditRefund;
                    break;
            }
        }
    }
}
