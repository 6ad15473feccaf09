/*
 * Outcome of a payment attempt. It holds the success flag, message, any payment exception, record
 * and transaction identifiers, charge amount and type, response code, and card and billing address
 * details. It also records whether a membership was bought with a front-counter payment.
 */
using TalroDor.Web.Common.Exceptions;
using System;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.Data.TransferModels
{
    public class TransactionResult
    {
        public TransactionResult()
        {
            
        }

        /// <summary>
        /// Set when processing raised a PaymentProcessingException; it stays null unless something
        /// assigns it.
        /// </summary>
        public PaymentProcessingException Exception { get; set; }

        public Guid Id { get; set; }

        public bool Successful { get; set; }

        public string Message { get; set; }

        public string TransactionIdentifier { get; set; }

        public decimal ChargeAmount { get; set; }

        public TransactionType Type { get; set; }

        public string ChargeResponseCode { get; set; }
        public bool MembershipPurchasedWithFrontCounterPayment { get; set; }
        public string CardHolderName { get; set; }
        public string MaskedCardNumber { get; set; }
        public string CardIssuer { get; set; }
        public DateTime? CardExpirationMonth { get; set; }
        public string CardCVV { get; set; }
        public string TokenValue { get; set; }

        public string Address { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zipcode { get; set; }
        public string Country { get; set; }
    }
}
