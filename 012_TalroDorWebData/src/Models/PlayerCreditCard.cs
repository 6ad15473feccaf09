/*
 * Stores a player's saved payment card: token, masked number, holder, expiry, issuer and billing
 * address, optionally tied to a company and a facility. Equality and hashing use only the expiry
 * month, the masked number and the facility. Two records for the same card at one facility
 * therefore compare equal whatever their Id or token. RemoveSensitiveInfo and MaskCardNumber
 * change the instance in place.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models
{
    public class PlayerCreditCard
    {
        public PlayerCreditCard()
        {
            Id = Guid.NewGuid();
        }

        [Key]
        public Guid Id { get; set; }

        [ForeignKey("Player")]
        public int PlayerId { get; set; }

        public virtual Player Player { get; set; }

        [ForeignKey("Company")]
        public Guid? CompanyId { get; set; }

        public virtual Company Company { get; set; }

        public string Token { get; set; }

        public bool IsPrimary { get; set; }

        public bool HasRecurringPayment { get; set; }

        public bool QuickPaymentEnabled { get; set; }

        public string CardHolderName { get; set; }

        public DateTime? CardExpirationMonth { get; set; }

        public string MaskedCardNumber { get; set; }

        public string CardIssuer { get; set; }

        public string CardCVV { get; set; }

        [Display(Name = "Address", ResourceType = typeof(DisplayResources))]
        public string Address { get; set; }

        [Display(Name = "City", ResourceType = typeof(DisplayResources))]
        public string City { get; set; }

        [Display(Name = "State", ResourceType = typeof(DisplayResources))]
        public string State { get; set; }

        [Display(Name = "Zipcode", ResourceType = typeof(DisplayResources))]
        public string Zipcode { get; set; }

        [Display(Name = "Country", ResourceType = typeof(DisplayResources))]
        public string Country { get; set; }

        [ForeignKey("Facility")]
        public Guid? FacilityId { get; set; }

        public virtual Facility Facility { get; set; }

        public DateTime? TokenUpdatedDateTime { get; set; }

        public DateTime? CardExpirationDate
        {
            get
            {
                // A CardExpirationMonth in the last two days of its month is returned as is.
                // Otherwise one month is added and one day taken off, so the 1st of a 30-day month
                // becomes the 30th and the 15th becomes the 14th of the next month. A value on the
                // 30th of a 31-day month stays put, and null yields null.
                if (CardExpirationMonth?.Month != CardExpirationMonth?.AddDays(2).Month)
                    return CardExpirationMonth;
                return CardExpirationMonth?.AddMonths(1).AddDays(-1);
            }
        }

        protected bool Equals(PlayerCreditCard other)
        {
            // Compares only the expiry month, the masked number (ordinal and null-safe) and the
            // facility id. Id, token and player are ignored.
            return CardExpirationMonth.Equals(other.CardExpirationMonth) &&
                   string.Equals(MaskedCardNumber, other.MaskedCardNumber) && FacilityId.Equals(other.FacilityId);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            // The exact runtime types must match, so a subclass instance never equals a base
            // instance.
            if (obj.GetType() != this.GetType())
                return false;

            return Equals((PlayerCreditCard) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Uses the same three fields as Equals, so equal cards hash alike. Unchecked lets
                // the multiply by 397 wrap instead of throwing. Changing these fields while the
                // card is in a HashSet or is a dictionary key leaves it under its old hash.
                var hashCode = CardExpirationMonth.GetHashCode();
                hashCode = (hashCode * 397) ^ (MaskedCardNumber != null ? MaskedCardNumber.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ FacilityId.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// Resets Id to Guid.Empty and clears the token, holder name, masked number and CVV.
        /// Expiry, issuer, address and links stay. MaskCardNumber needs a non-null
        /// MaskedCardNumber, so call it before this method, not after.
        /// </summary>
        public void RemoveSensitiveInfo()
        {
            Id = Guid.Empty;
            Token = null;
            CardHolderName = null;
            MaskedCardNumber = null;
            CardCVV = null;
        }

        /// <summary>
        /// Keeps only the last four characters, in place, so "************1234" becomes "1234".
        /// Values of four or fewer characters are left alone. Returns the same instance for
        /// chaining.
        /// </summary>
        public PlayerCreditCard MaskCardNumber()
        {
            if (MaskedCardNumber.Length > 4)
                MaskedCardNumber = MaskedCardNumber.Substring(MaskedCardNumber.Length - 4);

            return this;
        }
    }
}
