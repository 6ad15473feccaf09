using System;
using TalroDor.Common.Enums;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.FrostyApi.Data.Common.Interfaces
{
    /// <summary>
    /// One payment movement against an order. Refunds are stored as separate rows instead of
    /// editing the original, so the sum of Amount over an order's rows gives its net payment.
    /// </summary>
    public interface ITransaction
    {
        #region Public Properties

        /// <summary>
        /// Row key of the transaction.
        /// </summary>
        Guid Id { get; set; }

        /// <summary>
        /// FK To Order Table
        /// </summary>
        Guid OrderId { get; set; }

        /// <summary>
        /// FK to Shift table
        /// </summary>
        Guid? ShiftId { get; set; }

        /// <summary>
        /// Stored without a zone; convert with GetDateTimeLocal for display so the facility's time
        /// zone is applied consistently.
        /// </summary>
        DateTime DateTime { get; set; }

        /// <summary>
        /// This may not be a number that is reported by driver controller, but something more like a GUID to match up for diagnosis.
        /// </summary>
        string TransactionIdentifier { get; set; }

        /// <summary>
        /// Signed meaning depends on Type, since refunds are separate rows.
        /// </summary>
        decimal Amount { get; set; }

        /// <summary>
        /// Only the last four card digits are kept, never the full number.
        /// </summary>
        string LastFourDigits { get; set; }

        string CardHoldersName { get; set; }

        TransactionType Type { get; set; }

        TransactionPaymentSource PaymentSource { get; set; }

        CurrencyType CurrencyType { get; set; }

        GatewayPaymentSource GatewayPaymentSource { get; set; }

        string ApplicationIdentifier { get; set; }

        string ApplicationCryptogramType { get; set; }

        string ApplicationCrptogramValue { get; set; }

        string CardType { get; set; }

        CreditCardEntryMethodType CreditCardEntryMethodType { get; set; }

        CreditCardVerificationMethod CreditCardVerificationMethod { get; set; }

        /// <summary>
        /// Kept as text as received from the payment device, not as a number.
        /// </summary>
        string RemainingBalance { get; set; }

        string ApprovalCode { get; set; }

        /// <summary>
        /// Captured signature image; null when the payment needed none.
        /// </summary>
        byte[] SignatureImage { get; set; }

        /// <summary>
        /// Convenience property to only get the formatted string representation of
        /// the transaction.  Could be helpful for troubleshooting or grid display.
        /// </summary>
        string Description { get; }

        //Refunds will have their own row in the transactions table.

        #endregion

        #region Public Methods

        /// <summary>
        /// Method to convert to local date for Display purposes.
        /// </summary>
        /// <param name="timeZoneInfo">Convert to get Local DateTime</param>
        /// <returns></returns>
        DateTime GetDateTimeLocal(TimeZoneInfo timeZoneInfo);

        /// <summary>
        /// Mark the original transaction as refunded.
        /// </summary>
        void MarkRefunded();

        #endregion
    }
}
