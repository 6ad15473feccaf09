/*
 * Models a player's profile as a stored entity tied to its User and home Facility, with contact,
 * address, consent and geocoding fields. It also links to membership history, credit cards,
 * rankings and email logs. CopyFrom overwrites the scalar profile fields and HomeFacility from
 * another IPlayer. IsCurrentMember, GetLastMembershipHistoy and GetLatestCreditCard read the
 * loaded collections, so those collections must be populated before the calls give meaningful
 * answers.
 */
using TalroDor.Web.Common.Attributes;
using TalroDor.Web.Common.Enums;
using TalroDor.Web.Data.Enums;
using TalroDor.Web.FrostyApi.Data.Common.Interfaces;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using TalroDor.Web.FrostyApi.Data.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models
{
    public class Player : IPlayer, IGeocoding
    {
        /// <summary>
        /// Only PlayerAutoEmailLogs and CreditCards start as empty collections; the other
        /// navigation collections stay null until set or loaded, which is why the methods below
        /// check for null.
        /// </summary>
        public Player()
        {
            // Initialize collection
            PlayerAutoEmailLogs = new Collection<PlayerAutoEmailLog>();
            CreditCards = new Collection<PlayerCreditCard>();
        }

        /// <summary>
        /// UserId is both the primary key and the foreign key to User, so each User has at most one
        /// Player row.
        /// </summary>
        [Key]
        [ForeignKey("User")]
        public int UserId { get; set; }
        public virtual User User { get; set; }

        /// <summary>
        /// A non-nullable Guid, so every player row must point at a home facility.
        /// </summary>
        [ForeignKey("HomeFacility")]
        [Display(Name = "HomeLocation", ResourceType = typeof(DisplayResources))]
        public Guid HomeFacilityId { get; set; }
        public virtual Facility HomeFacility { get; set; }

        [RequiredLocalized]
        [Display(Name = "FirstName", ResourceType = typeof(DisplayResources))]
        public string FirstName { get; set; }

        [RequiredLocalized]
        [Display(Name = "LastName", ResourceType = typeof(DisplayResources))]
        public string LastName { get; set; }
        /// <summary>
        /// Computed on every read with a single space between the parts; a null part adds nothing,
        /// so a null LastName with FirstName "Ann" gives "Ann ".
        /// </summary>
        public string FirstLastName { get { return FirstName + " " + LastName; } }

        [DataType(DataType.PhoneNumber)]
        [Display(Name = "PhoneNumberWaterMark", ResourceType = typeof(DisplayResources))]
        public string Phone { get; set; }

        [DataType(DataType.Date)]
        [Display(Name = "DateOfBirth", ResourceType = typeof(DisplayResources))]
        public DateTime? DateOfBirth { get; set; }

        [Display(Name = "Gender", ResourceType = typeof(DisplayResources))]
        public GenderCode? Gender { get; set; }

        [Display(Name = "AddressLine1", ResourceType = typeof(DisplayResources))]
        public string AddressLine1 { get; set; }

        [Display(Name = "AddressLine2", ResourceType = typeof(DisplayResources))]
        public string AddressLine2 { get; set; }

        [Display(Name = "City", ResourceType = typeof(DisplayResources))]
        public string City { get; set; }

        [Display(Name = "State", ResourceType = typeof(DisplayResources))]
        public string State { get; set; }

        [RequiredLocalized]
        [DataType(DataType.PostalCode)]
        [Display(Name = "Zipcode", ResourceType = typeof(DisplayResources))]
        public string ZipCode { get; set; }

        [RequiredLocalized]
        [Display(Name = "Country", ResourceType = typeof(DisplayResources))]
        public string CountryCode { get; set; }

        [DataType(DataType.PhoneNumber)]
        [Display(Name = "PhoneNumberWaterMark", ResourceType = typeof(DisplayResources))]
        public string EmergencyContactPhone { get; set; }

        [Display(Name = "Name", ResourceType = typeof(DisplayResources))]
        public string EmergencyContactName { get; set; }

        public Advertisment? Advertisment { get; set; }

        [Display(Name = "NewsletterSubscription", ResourceType = typeof(DisplayResources))]
        public bool ReceivesNewsletter { get; set; }

        public bool HideFromLeaderboard { get; set; }

        public SessionMode LastViewedSessionMode { get; set; }
        
        #region Virtual Properties

        public virtual PlayerPicture PlayerPicture { get; set; }
        /// <summary>
        /// Navigation collections; they may be null or unloaded when read, so callers should load
        /// them before using the helper methods.
        /// </summary>
        public virtual ICollection<PlayerAutoEmailLog> PlayerAutoEmailLogs { get; set; }
        public virtual ICollection<PlayerMembershipEmailLog> PlayerMembershipEmailLogs { get; set; }
        public virtual ICollection<FacilitySessionReservation> FacilitySessionReservations { get; set; }
        public virtual ICollection<PlayerMembershipHistory> MembershipHistory { get; set; }
        public virtual ICollection<PlayerCreditCard> CreditCards { get; set; }
        public virtual ICollection<GlobalPlayerRanking> GlobalPlayerRankings { get; set; }
        #endregion
        #region Geocoding IGeocoding Interface
        /// <summary>
        /// Both values are nullable, so a player whose address has not been geocoded has no
        /// coordinates.
        /// </summary>
        public double? Latitude { get; set; }
        public double? Longitude { get; set; }

        public bool CannotDetermineGeocode { get; set; }
        #endregion

        public bool CannotDetermineGender { get; set; }

        public FriendRequestConfiguration FriendRequestConfiguration { get; set; }

        public PlayerNotificationFlag PlayerNotificationFlag { get; set; }

        public string PhoneConfirmationCode { get; set; }

        public bool IsMembershipChargingActive { get; set; }

        /// <summary>
        /// Copies only the fields assigned below. UserId is overwritten too, which changes this
        /// entity's key. The collections, PlayerPicture, FriendRequestConfiguration,
        /// PlayerNotificationFlag, PhoneConfirmationCode, CannotDetermineGeocode,
        /// CannotDetermineGender and IsMembershipChargingActive keep their current values.
        /// </summary>
        public void CopyFrom(IPlayer player)
        {
            // User info
            UserId = player.UserId;

            // Facility key properties visible to app
            HomeFacilityId = player.HomeFacilityId;
            // Copies the navigation reference as well as its key, so both point at the source
            // player's facility.
            HomeFacility = player.HomeFacility;
            // Basic info
            FirstName = player.FirstName;
            LastName = player.LastName;

            Phone = player.Phone;
            DateOfBirth = player.DateOfBirth;
            Gender = player.Gender;

            // Address info
            AddressLine1 = player.AddressLine1;
            AddressLine2 = player.AddressLine2;
            City = player.City;
            State = player.State;
            ZipCode = player.ZipCode;
            CountryCode = player.CountryCode;

            // Emergency contact info
            EmergencyContactPhone = player.EmergencyContactPhone;
            EmergencyContactName = player.EmergencyContactName;

            // Options for the player
            Advertisment = player.Advertisment;
            ReceivesNewsletter = player.ReceivesNewsletter;
            HideFromLeaderboard = player.HideFromLeaderboard;

            LastViewedSessionMode = player.LastViewedSessionMode;

            // Geocoding
            Latitude = player.Latitude;
            Longitude = player.Longitude;
        }

        public virtual ICollection<FacilitySessionSummaryPlayer> FacilitySessionSummaryPlayers { get; set; }

        /// <summary>
        /// Determine if the player is a current member as of a date.
        /// </summary>
        public bool IsCurrentMember(DateTime effectiveDate, bool allowRefundedMemberships = false)
        {
            // A missing or empty history returns false before IsMembershipChargingActive is
            // checked, so the flag alone never makes someone a member.
            if (MembershipHistory == null || !MembershipHistory.Any())
                return false;

            // If it is checked with the system then player is a member.
            if (IsMembershipChargingActive)
                return true;

            // Compares day-truncated start and end dates with effectiveDate as given, including
            // any time part. When allowRefundedMemberships is false, only orders that are Ready,
            // Paid or PaidAndFinished count; any other status is rejected. Reading
            // x.OrderItem.Order needs those navigations loaded.
            return MembershipHistory.Any(x => x.StartDate.Date <= effectiveDate && x.EndDate.Date >= effectiveDate &&
                                        (allowRefundedMemberships ||
                                            x.OrderItem.Order.Status == OrderStatus.Ready ||
                                            x.OrderItem.Order.Status == OrderStatus.Paid ||
                                            x.OrderItem.Order.Status == OrderStatus.PaidAndFinished));
        }

        /// <summary>
        /// Returns null when there is no history; otherwise the entry with the latest EndDate,
        /// whatever its order status.
        /// </summary>
        public PlayerMembershipHistory GetLastMembershipHistoy()
        {
            if (MembershipHistory == null || !MembershipHistory.Any())
                return null;

            return MembershipHistory.OrderByDescending(x => x.EndDate).FirstOrDefault();
        }

        /// <summary>
        /// Picks the card to charge: primary cards first, then cards with a recurring payment, then
        /// the latest expiration date. A non-primary recurring card therefore loses to a primary
        /// card without one. A null collection or an empty one returns null.
        /// </summary>
        public PlayerCreditCard GetLatestCreditCard()
        {
            var cards = CreditCards;
            if (cards == null)
                return null;

            return cards.OrderBy(x => (x.IsPrimary) ? 0 : 1)
                        .ThenBy(x => (x.HasRecurringPayment) ? 0 : 1)
                        .ThenByDescending(x => x.CardExpirationDate)
                        .FirstOrDefault();
        }

    }
}
