using System;
using TalroDor.Web.Common.Enums;
using TalroDor.Web.FrostyApi.Data.Common.Enums;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.FrostyApi.Data.Common.Interfaces
{
    /// <summary>
    /// A player profile keyed by UserId, which links it one-to-one with an application user.
    /// Address, geocode and notification fields live here, so services that need location or
    /// messaging read them from this contract.
    /// </summary>
    public interface IPlayer
    {
        #region Public Properties

        /// <summary>
        /// FK To ApplicationUser
        /// </summary>
        int UserId { get; set; }

        /// <summary>
        /// Organization the user first visited from, to be mapped by anon header value.
        /// </summary>
        Guid HomeFacilityId { get; set; }

        /// <summary>
        /// First and last name are combined by FirstLastName; changing either changes the display
        /// value.
        /// </summary>
        string FirstName { get; set; }

        /// <summary>
        /// Kept separate from FirstName so sorting and search can use the surname alone.
        /// </summary>
        string LastName { get; set; }

        /// <summary>
        /// Convenience UI property
        /// </summary>
        string FirstLastName { get; }

        /// <summary>
        /// Phone number, may be used for two-factor login, must be globally unique.
        /// </summary>
        string Phone { get; set; }

        /// <summary>
        /// Birth date.
        /// </summary>
        DateTime? DateOfBirth { get; set; }

        /// <summary>
        /// Gender
        /// </summary>
        GenderCode? Gender { get; set; }

        /// <summary>
        /// Address for Player
        /// </summary>
        string AddressLine1 { get; set; }

        /// <summary>
        /// Optional Mail stop or other descriptor
        /// </summary>
        string AddressLine2 { get; set; }

        /// <summary>
        /// City
        /// </summary>
        string City { get; set; }

        /// <summary>
        /// 2 letter code for US States.  English text for regions, States etc for other countries.
        /// </summary>
        string State { get; set; }

        /// <summary>
        /// Country specific zip+4 or other descriptor.
        /// </summary>
        string ZipCode { get; set; }

        /// <summary>
        /// Country of the address; State and ZipCode are read according to this country.
        /// </summary>
        string CountryCode { get; set; }

        /// <summary>
        /// Must be be associated with emergency contact, per user.
        /// </summary>
        string EmergencyContactPhone { get; set; }

        /// <summary>
        /// Name shown alongside EmergencyContactPhone; the two are expected to be set together.
        /// </summary>
        string EmergencyContactName { get; set; }

        /// <summary>
        /// Usually set in the RegisterPlayer UI for advertising source information.
        /// </summary>
        Advertisment? Advertisment { get; set; }

        /// <summary>
        /// Opt-in flag for newsletter mail; mailing code is expected to honour it before sending.
        /// </summary>
        bool ReceivesNewsletter { get; set; }

        /// <summary>
        /// When true, the player is to be left out of any leaderboard listing.
        /// </summary>
        bool HideFromLeaderboard { get; set; }

        /// <summary>
        /// This indicates the location/equipment type that your last played from.  You may use this to determine the ending SessionMode of an
        /// anonymous player.
        /// </summary>
        SessionMode LastViewedSessionMode { get; set; }

        /// <summary>
        /// Latitude/Longitude pair must be set for any services that are going to make use of online messages/friend finder.
        /// Default for these two properties should be null, indicating there was an error in
        /// geocoding the user's address or the user was not asked for this information.
        /// </summary>
        double? Latitude { get; set; }

        /// <summary>
        /// Set together with Latitude; a value in only one of the pair cannot be used as a
        /// location.
        /// </summary>
        double? Longitude { get; set; }

        /// <summary>
        /// Should only be set when geocoding function has returned an error when updated either 
        /// the address or when the lat/long were not obtained during registration.
        /// </summary>
        bool CannotDetermineGeocode { get; set; }

        /// <summary>
        /// When true it should never be overridden by facility owner by tool.
        /// </summary>
        bool CannotDetermineGender { get; set; }

        /// <summary>
        /// Controls how friend requests reach this player, which is tied to the location-based
        /// friend finder above.
        /// </summary>
        FriendRequestConfiguration FriendRequestConfiguration { get; set; }

        /// <summary>
        /// We store the notified date, per user, so that we do not keep sending push notifications over and over.
        /// </summary>
        PlayerNotificationFlag PlayerNotificationFlag { get; set; }

        /// <summary>
        /// Contains the generated verification code that has been sent to the user by text.  This code must be resent
        /// again after a period of time within requests made by the user.
        /// </summary>
        string PhoneConfirmationCode { get; set; }

        /// <summary>
        /// This property will dynamically look at subscription transactions and pauses to determine if
        /// the membership is currently active and needs to be billed this month.
        /// </summary>
        bool IsMembershipChargingActive { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// used to determine if this player is currently a member of a facility.
        /// This function will interrogate the membership history to determine if
        /// the player is in an active membership.
        /// </summary>
        /// <param name="effectiveDate">This will be determined from the SessionMode</param>
        /// <param name="allowRefundedMemberships">Allows the order by transaction refund</param>
        /// <returns>true if the player has a membership associated with the Facility of this session, false otherwise.</returns>
        bool IsCurrentMember(DateTime effectiveDate, bool allowRefundedMemberships = false);

        #endregion
    }
}
