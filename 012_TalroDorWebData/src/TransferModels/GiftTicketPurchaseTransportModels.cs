/*
 * Defines the request and response for buying gift tickets. The request converts its card fields
 * into the manual card model, and its price, quantity and discount into charge details, with the
 * tax rate chosen from the card zip code. The response reports success or an error, along with the
 * resulting gift ticket and order.
 */
using System;
using TalroDor.Web.Data.Helpers;
using TalroDor.Web.Data.Models;

namespace TalroDor.Web.Data.TransferModels
{
    public class GiftTicketPurchaseRequestTransportModel
    {
        public string CreditCardName { get; set; }


        public string CreditCardNumber { get; set; }

        public string CreditCardExpirationDate { get; set; }

        public string CreditCardCVV { get; set; }

        public string CreditCardZipCode { get; set; }

        public string PurchaserEmail { get; set; }

        public int TicketQuantity { get; set; }

        public Guid TicketInventoryItemId { get; set; }

        public decimal TicketPrice { get; set; }

        public Guid? DiscountId { get; set; }

        public decimal TotalDiscount { get; set; }

        public CreditCardManualTransportModel ToCreditCardManualTransportModel()
        {
            var result = new CreditCardManualTransportModel
            {
                CVV2 = CreditCardCVV,
                CardHoldersName = CreditCardName,
                CreditCardNumber = CreditCardNumber,
                EmailAddress = PurchaserEmail,
                Country = "US"
            };

            // Splits the expiry on spaces or slashes into month and year and stores both exactly
            // as parsed, with no century added. Any other number of parts leaves the expiry fields
            // unset.
            var split = CreditCardExpirationDate?.Split(new[] { ' ', '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (split != null && split.Length == 2)
            {
                result.ExpirationMonth = int.Parse(split[0]);
                result.ExpirationYear = int.Parse(split[1]);
            }

            return result;
        }

        public ChargeDetailsTransportModel ToChargeDetailsTransportModel(Facility facility)
        {
            return new ChargeDetailsTransportModel
            {
                IncludeTax = false,
                TaxPercentage = ZipCodeHelper.IsInWisconsin(CreditCardZipCode) ? facility.Tax : 0,
                ItemCost = TicketPrice,
                ItemQuantity = TicketQuantity,
                DiscountAmount = TotalDiscount
            };
        }
    }

    public class GiftTicketPurchaseResponseTransportModel
    {
        public bool Successful { get; set; }

        public string ErrorMessage { get; set; }

        public GiftTicket GiftTicket { get; set; }

        public Order Order { get; set; }
    }
}
