using TalroDor.Web.Data.Models;
using System;
using System.Text;

namespace TalroDor.Web.Data.TransferModels
{
    public class PlayerCreditCardTransportModel
    {
        public PlayerCreditCardTransportModel()
        {

        }

        public PlayerCreditCardTransportModel(PlayerCreditCard model)
        {
            Id = model.Id;
            PlayerId = model.PlayerId;
            IsPrimary = model.IsPrimary;
            CardExpirationMonth = model.CardExpirationMonth;
            MaskedCardNumber = model.MaskedCardNumber;
            CardIssuer = model.CardIssuer;
        }

        public Guid Id { get; set; }
        public int PlayerId { get; set; }
        public bool IsPrimary { get; set; }
        public DateTime? CardExpirationMonth { get; set; }
        public string MaskedCardNumber { get; set; }
        public string CardIssuer { get; set; }

        /// <summary>
        /// An empty Id marks a card not yet saved, which switches DisplayName to the placeholder
        /// text.
        /// </summary>
        public bool IsNewCreditCard => Id == Guid.Empty;

        public string DisplayName
        {
            get
            {
                if (IsNewCreditCard)
                    return "-- New Card --";

                // Example: issuer "Visa", mask "****1234", expiring March 2025, primary gives
                // "Visa - ****1234 (exp. 03/25) : Primary".
                var result = new StringBuilder(CardIssuer + " - " + MaskedCardNumber);
                // If the card has an expiration date, add it to the result as a month and 2-digit year.
                if (CardExpirationMonth.HasValue)
                    result.Append(string.Format(" (exp. {0:MM/yy})", CardExpirationMonth));
                // If the card is the primary card, then indicate as such in the result.
                if (IsPrimary)
                    result.Append(" : Primary");
                return result.ToString();
            }
        }
    }
}
