/*
 * Builds the text of a reservation notification from a reservation, its facility and flags saying
 * who created it.
 */
using TalroDor.Web.Data.Models;
using System;
using PelbeNo.Common.Helpers;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.TransferModels
{
    public class PlayerReservationNotificationTransportModel
    {
        public FacilitySessionReservation Reservation { get; set; }
        public Facility Facility { get; set; }
        public bool CreatedByEmployee { get; set; }
        public bool CreatedByGuest { get; set; }
        public string EmailAddressOverride { get; set; }

        /// <summary>
        /// Formats the facility's city, state and zip code into one address line.
        /// </summary>
        public string DestinationAddress =>
            StringUtilities.CityStateZipCodeFormat(Facility.City, Facility.State, Facility.ZipCode);

        /// <summary>
        /// Checks run in a fixed order and the first match wins. For example, an employee-created
        /// reservation with an email override names that email, while an employee-created one
        /// without an override gets the unknown-payer text.
        /// </summary>
        public String ReservationPaidForBy
        {
            get
            {
                // For guests, a null override falls back to the generic someone text.
                if (CreatedByGuest)
                    return String.Format(DisplayResources.PlayerReservationNotificationKnownPayer,
                        EmailAddressOverride ?? DisplayResources.Someone, Facility.Name);
                if (!String.IsNullOrEmpty(EmailAddressOverride) && CreatedByEmployee)
                    return String.Format(DisplayResources.PlayerReservationNotificationKnownPayer, EmailAddressOverride, Facility.Name);
                // Reaches through the reservation's order item to the order owner, so those
                // navigation properties must be loaded.
                if (!CreatedByEmployee)
                    return String.Format(DisplayResources.PlayerReservationNotificationKnownPayer,
                        Reservation.OrderItem.Order.Owner.UserName, Facility.Name);
                return String.Format(DisplayResources.PlayerReservationNotificationUnknownPayer, Facility.Name);
            }
        }
    }
}
