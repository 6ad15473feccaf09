/*
 * Card payment contract that adds card identity, entry and verification methods, approval code,
 * balance and signature bytes to the base payment.
 */
using PelbeNo.Common.Enums;

namespace PelbeNo.IO.Star
{
    public interface ICreditCardPayment : IBasePayment
    {
        string LastFourDigits { get; set; }
        string ApplicationIdentifier { get; set; }
        string ApplicationCryptogramType { get; set; }
        string ApplicationCryptogramValue { get; set; }
        string CardType { get; set; }
        CreditCardEntryMethodType CreditCardEntryMethodType { get; set; }
        CreditCardVerificationMethod CreditCardVerificationMethod { get; set; }
        string ApprovalCode { get; set; }
        string CardHolderName { get; set; }
        /// <summary>
        /// Held as a string, unlike the decimal Total, so callers must format and parse it
        /// themselves.
        /// </summary>
        string RemainingBalance { get; set; }
        byte[] SignatureImage { get; set; }
    }
}
