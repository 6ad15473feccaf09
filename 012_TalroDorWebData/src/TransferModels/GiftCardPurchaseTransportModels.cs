/*
 * Defines the request and response for buying a gift card. The request works out the bonus value,
 * the mail fee and the total charge, and it maps the card amount to an inventory item id. It also
 * converts its card and billing fields into the card and charge models used for payment. The
 * response reports success or an error, along with the resulting order, gift card and delivery
 * type.
 */
using System;
using System.Collections.Generic;
using TalroDor.Web.Data.Enums;
using TalroDor.Web.FrostyApi.Data.Common.Enums;
using TalroDor.Web.Data.Models;

namespace TalroDor.Web.Data.TransferModels
{
    public class GiftCardPurchaseResponseTransportModel
    {
        public bool Successful { get; set; }

        public string ErrorMessage { get; set; }

        public GiftCardDeliveryType DeliveryType { get; set; }

        public Order Order { get; set; }

        public GiftCard GiftCard { get; set; }
    }

    /// <summary>
    /// The transport model used to pass information for a gift card purchase from the client to the Web API.
    /// </summary>
    public class GiftCardPurchaseRequestTransportModel
    {
        #region Constants

        public const string UspsDeliveryTime = "2 to 5 days";

        #endregion

        #region Public Properties

        public string RecipientName { get; set; }

        public string FromName { get; set; }

        public string FromEmail { get; set; }

        public string GiftCardNote { get; set; }

        public decimal GiftCardAmount { get; set; }

        /// <summary>
        /// The bonus is a fifth of the card amount while a holiday window or a promotion code is
        /// active. A 100 card is then worth 120 in TotalGiftCardValue, but the bonus never enters
        /// TotalCost.
        /// </summary>
        public decimal BonusAmount => HolidayDealActive || IsPromotionCodeActive(PromotionCode) ? GiftCardAmount / 5 : 0m;

        /// <summary>
        /// The window bounds are static fields computed once at type initialization from the UTC
        /// year at that moment. They are compared directly with DateTime.UtcNow.
        /// </summary>
        public static bool HolidayDealActive => (DateTime.UtcNow >= BlackFridayStart) && (DateTime.UtcNow <= BlackFridayEnd) || (DateTime.UtcNow >= HolidayStart) && (DateTime.UtcNow <= HolidayEnd);

        public string PromotionCode { get; set; }

        public decimal TotalGiftCardValue => GiftCardAmount + BonusAmount;

        public GiftCardDeliveryType DeliveryType { get; set; }

        public string DeliveryEmail { get; set; }

        public string DeliveryAddressName { get; set; }

        public string DeliveryAddressLine1 { get; set; }

        public string DeliveryAddressLine2 { get; set; }

        public string DeliveryCity { get; set; }

        public string DeliveryState { get; set; }

        public string DeliveryZipCode { get; set; }

        public string CreditCardName { get; set; }

        public string CreditCardBillingAddressLine1 { get; set; }

        public string CreditCardBillingAddressLine2 { get; set; }

        public string CreditCardBillingCity { get; set; }

        public string CreditCardBillingState { get; set; }

        public string CreditCardBillingZipCode { get; set; }

        public string CreditCardNumber { get; set; }

        public string CreditCardExpirationDate { get; set; }

        public string CreditCardCVV { get; set; }

        /// <summary>
        /// The 3.00 fee applies only to snail-mail delivery without an active promotion code. For
        /// example, a 50 card by mail costs 53, while any other delivery type costs 50.
        /// </summary>
        public decimal ProcessingFee => (DeliveryType != GiftCardDeliveryType.SnailMail) || IsPromotionCodeActive(PromotionCode) ? 0.00m : SnailMailFee;

        public decimal TotalCost => GiftCardAmount + ProcessingFee;

        /// <summary>
        /// Only the exact amounts 25, 50, 100, 150 and 200 map to an inventory item, and any other
        /// amount throws. The amount must therefore be one of these before this property is read.
        /// </summary>
        public Guid GiftCardInventoryId
        {
            get
            {
                if (GiftCardAmount == 25M)
                {
                    return GiftCardInventoryItem25;
                }

                if (GiftCardAmount == 50M)
                {
                    return GiftCardInventoryItem50;
                }

                if (GiftCardAmount == 100M)
                {
                    return GiftCardInventoryItem100;
                }

                if (GiftCardAmount == 150M)
                {
                    return GiftCardInventoryItem150;
                }

                if (GiftCardAmount == 200M)
                {
                    return GiftCardInventoryItem200;
                }

                throw new Exception("Invalid Gift Card Amount");
            }
        }

        /// <summary>
        /// Guid.Empty marks that there is no fee line when ProcessingFee is zero.
        /// </summary>
        public Guid ProcessingFeeInventoryItemId => ProcessingFee > 0.00M ? ProcessingFeeInventoryItem : Guid.Empty;

        #endregion

        #region Public Methods

        public CreditCardManualTransportModel ToCreditCardManualTransportModel()
        {
            // The country is fixed to "US", and the two billing address lines are joined with a
            // space.
            var result = new CreditCardManualTransportModel
            {
                CVV2 = CreditCardCVV,
                CardHoldersName = CreditCardName,
                CreditCardNumber = CreditCardNumber,
                EmailAddress = FromEmail,
                Address = $"{CreditCardBillingAddressLine1} {CreditCardBillingAddressLine2}",
                City = CreditCardBillingCity,
                State = CreditCardBillingState,
                Zipcode = CreditCardBillingZipCode,
                Country = "US"
            };

            // An expiry such as "04/25" or "04 2025" splits into month and year, and a two-digit
            // year has 2000 added, so 25 becomes 2025. Any other number of parts leaves the expiry
            // fields unset, and a non-numeric part makes int.Parse throw.
            var split = CreditCardExpirationDate?.Split(new[] { ' ', '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (split != null && split.Length == 2)
            {
                result.ExpirationMonth = int.Parse(split[0]);
                result.ExpirationYear = int.Parse(split[1]);

                if (result.ExpirationYear <= 99)
                {
                    result.ExpirationYear += 2000;
                }
            }

            return result;
        }

        public ChargeDetailsTransportModel ToChargeDetailsTransportModel()
        {
            // Charges TotalCost as one untaxed item. The description shows the card's full value,
            // including any bonus, in the current culture's currency format.
            return new ChargeDetailsTransportModel
            {
                IncludeTax = false,
                TaxPercentage = 0,
                ItemCost = TotalCost,
                ItemQuantity = 1,
                Description = $"talroDor Order - Gift Card {TotalGiftCardValue:C}"
            };
        }

        public static bool IsPromotionCodeActive(string promotionCode)
        {
            // Matching is case-sensitive, which is why both casings are listed. A code also counts
            // only while the current UTC year equals one fixed year.
            return promotionCode != null && ActivePromotionCodes.Contains(promotionCode) && DateTime.UtcNow.Year == 2019;
        }

        #endregion

        #region Private Fields

        private static readonly List<string> ActivePromotionCodes = new List<string>
        {
            "WEMP",
            "wemp"
        };

        private static readonly Guid GiftCardInventoryItem25 = new Guid("35AC77BC-CBB2-48AE-B7E4-4D70EFBB4BDB");
        private static readonly Guid GiftCardInventoryItem50 = new Guid("B9EA4871-E283-468E-A2C4-BCF5F19D108B");
        private static readonly Guid GiftCardInventoryItem100 = new Guid("8475B0E8-5AEC-488C-AC6A-8623612C3201");
        private static readonly Guid GiftCardInventoryItem150 = new Guid("D6DFEF32-0E04-4975-ADAB-6E34B98C7698");
        private static readonly Guid GiftCardInventoryItem200 = new Guid("1C04F678-9878-4854-8C5C-0459457280DA");
        private static readonly Guid ProcessingFeeInventoryItem = new Guid("1935811D-27B6-43A0-BCAE-3BCAFF2504F6");

        private static readonly DateTime BlackFridayStart = new DateTime(DateTime.UtcNow.Year, 11, 27, 6, 0, 0);
        private static readonly DateTime BlackFridayEnd = new DateTime(DateTime.UtcNow.Year + 1, 1, 1, 6, 0, 0);


        public const decimal SnailMailFee = 3.00m;

        private static readonly DateTime HolidayStart = new DateTime(DateTime.UtcNow.Year, 11, 27, 6, 0, 0);
        private static readonly DateTime HolidayEnd = new DateTime(DateTime.UtcNow.Year + 1, 1, 1, 6, 0, 0);

        #endregion
    }
}
