/*
 * Prepares the data for a player's membership purchase form at a facility. It pre-fills billing
 * details, works out when the next charge falls, and shows the membership price.
 */
using TalroDor.Common.Enums;
using TalroDor.Web.Data.Models;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.TransferModels
{
    public class PurchaseMembershipTransferModel
    {
        public PurchaseMembershipTransferModel()
        {
            
        }

        /// <summary>
        /// Needs player.User, the membership history and the facility's time zone to be loaded,
        /// because all of them are read here.
        /// </summary>
        public PurchaseMembershipTransferModel(Player player, Facility facility, InventoryItem membershipInventoryItem)
        {
            Player = player;
            Facility = facility;
            CurrencyType = facility.CurrencyType;

            // Each billing address field prefers the latest saved credit card, falling back to the
            // player's profile when there is no card or the card's field is null.
            var creditCard = player.GetLatestCreditCard();
            CreditCardManual = new CreditCardManualTransportModel
            {
                FirstName = player.FirstName,
                LastName = player.LastName,
                Address = creditCard?.Address ?? player.AddressLine1,
                State = creditCard?.State ?? player.State,
                Country = creditCard?.Country ?? player.CountryCode,
                City = creditCard?.City ?? player.City,
                Zipcode = creditCard?.Zipcode ?? player.ZipCode,
                EmailAddress = player.User.Email
            };

            // When the latest membership end date is still in the future, the next charge falls on
            // that date; otherwise it falls now. For example, a membership ending next week sets
            // the charge date to that day. The date is then shown in the facility's local time.
            var maxEndDate = player.MembershipHistory.Max(x => x.EndDate) > DateTime.UtcNow
                ? player.MembershipHistory.Max(x => x.EndDate)
                : DateTime.UtcNow;

            NextMembershipChargeDate = Facility.TimeZoneInfo.ConvertTimeFromUtc(maxEndDate);
            // True when the player is not a current member right now, so the purchase is charged
            // straight away.
            WillChargeNow = player.IsCurrentMember(DateTime.UtcNow, false) == false;
            MembershipInventoryItem = membershipInventoryItem;

            // preset this checkbox for the Add/Edit Credit Card form
            SaveMembershipCreditCardInformation = true;
        }

        public Player Player { get; set; }
        public Facility Facility { get; set; }

        public int PlayerId => Player.UserId;

        public string Username => Player.User.UserName;

        public CreditCardManualTransportModel CreditCardManual { get; set; }
        public CurrencyType CurrencyType { get; set; }
        public bool IsPlayer { get; set; }
        public bool WillChargeNow { get; set; }
        public DateTime NextMembershipChargeDate { get; set; }

        [Display(ResourceType = typeof(DisplayResources), Name = "SaveCreditCardInformationForFuturePurchases")]
        public bool SaveMembershipCreditCardInformation { get; set; }

        private InventoryItem MembershipInventoryItem { get; set; }
        /// <summary>
        /// Formats with the current culture's currency format. When no price is found, it uses a
        /// fixed zero string.
        /// </summary>
        public string MembershipPriceDisplayString => MembershipPrice.HasValue ? MembershipPrice.Value.ToString("C") : "$0.00";

        /// <summary>
        /// Looks up this facility's price for the membership item. It is null when the item has no
        /// entry for the facility.
        /// </summary>
        private decimal? MembershipPrice => MembershipInventoryItem
            .InventoryItemFacilities
            .FirstOrDefault(f => f.FacilityId == Facility.Id)?
            .Price;
    }
}
