/*
 * Carries manually entered card and billing details for a reservation payment, adding MVC
 * validation and localized display attributes to the base payment model. Setters normalize input
 * as it arrives: the card number loses spaces and hyphens, and a two-digit expiry year gains the
 * century. ExpirationMonthYear reads those normalized values to build a compact expiry string.
 * WithBackupEmail fills a missing email and returns the same instance for chaining.
 */
using TalroDor.Web.Common.Attributes;
using System;
using System.ComponentModel.DataAnnotations;
using System.Text.RegularExpressions;
using System.Web.Mvc;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.TransferModels
{
    public class CreditCardManualTransportModel : ReservationPaymentTransportModel
    {
        #region Backing Fields

        private string _creditCardNumber;

        [RequiredLocalized]
        [Display(Name = "Year", ResourceType = typeof(DisplayResources))]
        private int? _expirationYear;

        #endregion Backing Fields

        #region Constructors

        public CreditCardManualTransportModel()
        {
        }

        /// <summary>
        /// Copies the shared payment fields through the base constructor; the card fields start
        /// unset.
        /// </summary>
        public CreditCardManualTransportModel(ReservationPaymentTransportModel model)
            : base(model)
        {

        }

        #endregion Constructors

        #region Properties

        [DataType(DataType.CreditCard)]
        [RequiredLocalized]
        [Display(Name = "CreditCardNumberPlaceholder", ResourceType = typeof(DisplayResources))]
        public string CreditCardNumber
        {
            get { return _creditCardNumber; }
            // Removes every run of whitespace or hyphens, so "1234-5678 9012" is stored as
            // "123456789012". Null stays null.
            set { _creditCardNumber = (value !=  null) ? Regex.Replace(value, @"[\s-]+", String.Empty) : null; }
        }

        [RequiredLocalized]
        [Display(Name = "Month", ResourceType = typeof(DisplayResources))]
        public int? ExpirationMonth { get; set; }

        public int? ExpirationYear
        {
            get
            {
                return _expirationYear;
            }

            // Any value below 100 is read as a year in the 2000s: 27 is stored as 2027. The values
            // 2027 and null pass through unchanged.
            set { _expirationYear = (value.HasValue && value.Value < 100) ? value.Value + 2000 : value; }
        }

        [RequiredLocalized]
        [StringLength(4, MinimumLength = 3, ErrorMessageResourceName = "CardCodeLengthValidation", ErrorMessageResourceType = typeof(DisplayResources))]
        [Display(Name = "CardCode", ResourceType = typeof(DisplayResources))]
        public string CVV2 { get; set; }

        [RequiredLocalized]
        [Display(Name = "CardHoldersNamePlaceholder", ResourceType = typeof(DisplayResources))]
        public string CardHoldersName { get; set; }

        [Display(Name = "CreditCardExpirationPlaceholder", ResourceType = typeof(DisplayResources))]
        public string ExpirationMonthYear
        {
            get
            {
                // Month followed by the last two digits of the year, with no padding or separator.
                // Month 3 of 2027 gives "327" and month 11 gives "1127". A missing year leaves
                // only the month, and a missing month gives an empty string.
                return (!ExpirationMonth.HasValue) ? string.Empty :
                    ExpirationMonth + ExpirationYear.ToString().Substring(Math.Max(0, ExpirationYear.ToString().Length - 2));
            }
        }

        [Display(Name = "FirstName", ResourceType = typeof(DisplayResources))]
        public string FirstName { get; set; }

        [Display(Name = "LastName", ResourceType = typeof(DisplayResources))]
        public string LastName { get; set; }

        [Display(Name = "AddressPlaceholder", ResourceType = typeof(DisplayResources))]
        public string Address { get; set; }

        [Display(Name = "City", ResourceType = typeof(DisplayResources))]
        public string City { get; set; }

        [Display(Name = "State", ResourceType = typeof(DisplayResources))]
        public string State { get; set; }

        [Display(Name = "ZipcodePlaceholder", ResourceType = typeof(DisplayResources))]
        public string Zipcode { get; set; }

        [Display(Name = "Country", ResourceType = typeof(DisplayResources))]
        public string Country { get; set; }

        [AllowHtml]
        [Display(Name = "EmailAddress", ResourceType = typeof(DisplayResources))]
        public string EmailAddress { get; set; }

        public string CreditCardNonce { get; set; }

        [Display(Name = "SaveCreditCardInformationForFuturePurchases", ResourceType = typeof(DisplayResources))]
        public bool SaveCreditCard { get; set; }

        #endregion Properties

        /// <summary>
        /// Fills the email only when none was entered, so a typed address wins over the fallback.
        /// Returns this for fluent use.
        /// </summary>
        public CreditCardManualTransportModel WithBackupEmail(string email)
        {
            EmailAddress = EmailAddress ?? email;
            return this;
        }
    }
}
