/*
 * Settable player fields: a UserId; a home facility given both as the HomeFacilityId Guid and as a
 * Facility object; contact, address and emergency contact text; an optional birth date, Gender and
 * Advertisment value; newsletter and leaderboard choices; the last viewed SessionMode; and
 * nullable coordinates.
 */
using TalroDor.Web.Common.Enums;

using PelbeNo.Common.Enums;

using System;

namespace TalroDor.Web.Data.Models
{
    /// <summary>
    /// Player abstraction interface.
    /// </summary>
    public interface IPlayer
    {
        int UserId { get; set; }

        /// <summary>
        /// The Guid and the Facility object are set separately, and nothing here keeps them in
        /// agreement.
        /// </summary>
        Guid HomeFacilityId { get; set; }

        Facility HomeFacility { get; set; }

        string FirstName { get; set; }

        string LastName { get; set; }

        string Phone { get; set; }

        DateTime? DateOfBirth { get; set; }

        GenderCode? Gender { get; set; }

        string AddressLine1 { get; set; }

        string AddressLine2 { get; set; }

        string City { get; set; }

        string State { get; set; }

        string ZipCode { get; set; }

        string CountryCode { get; set; }

        string EmergencyContactPhone { get; set; }

        string EmergencyContactName { get; set; }

        Advertisment? Advertisment { get; set; }

        bool ReceivesNewsletter { get; set; }

        bool HideFromLeaderboard { get; set; }

        SessionMode LastViewedSessionMode { get; set; }
        
        /// <summary>
        /// Latitude and Longitude are both nullable, so a player may have no coordinates.
        /// </summary>
        double? Latitude { get; set; }
        
        double? Longitude { get; set; }
    }
}
