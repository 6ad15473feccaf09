/*
 * Declares the data access behind automatic emails. The read side finds the facilities, players,
 * licenses, sessions and matches that a message concerns. The write side stores the coupons, mail
 * messages and logs that record what was sent. The recipient queries share one parameter shape:
 * email id, type, company, facility, minute offsets and cancel flags. They differ in where the
 * recipients come from, that is accounts, reservations, survey responses, sessions or summaries.
 */
namespace TalroDor.Web.Data.Services
{
    using TalroDor.Common.Enums;
    using TalroDor.Web.Data.Models;
    using TalroDor.Web.Data.TransferModels;

    using System;
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.Data.Entity.Core.Objects;
    using System.Linq;
    using PelbeNo.Common.Enums;
    using PelbeNo.Common.Extensions;
    using TalroDor.Web.Data.Enums;
    using TalroDor.Web.FrostyApi.Data.Common.Enums;



    /// <summary>
    /// Members fall into groups: geocoding and genderizing logs, license renewal, coupon and mail
    /// writes, daily usage and reservation reports, and recipient queries per automatic email.
    /// </summary>
    public interface IAutoEmailService
    {
        /// <summary>
        /// Paired with GetLastGenderizingLog below, which reads a GenderizingLog back.
        /// </summary>
        void AddGenderizingLog(GenderizingLog genderizingLog);

        /// <summary>
        /// Paired with GetLastGeocodingLog and GetLastGeocodingAndDistanceLogs below.
        /// </summary>
        void AddGeocodingLog(GeocodingLog geocodingLog);

        /// <summary>
        /// Takes only the license id, so the caller does not build the log entry itself.
        /// </summary>
        void AddLicenseEmailLog(Guid licenseId);

        /// <summary>
        /// The same CouponGroupType is passed to GetPlayersFromFacility, so facilities and then
        /// their players can be picked for one coupon group type.
        /// </summary>
        IEnumerable<Facility> GetFacilitiesToSendTo(CouponGroupType couponGroupType);

        /// <summary>
        /// Filters by facility and SessionMode. The date comes from inside the implementation, not
        /// from a parameter.
        /// </summary>
        IEnumerable<FacilitySessionReservation> GetFacilitySessionsNotAggregatedForTodayAt(Guid facilityId, SessionMode sessionMode);

        /// <summary>
        /// Returns a GeocodingEnumerator, not a collection, bounded by the int limit.
        /// </summary>
        GeocodingEnumerator GetGeocodingEnumerator(int limit);

        GlobalPlayerRanking GetGlobalPlayerRanking(int playerId);

        GenderizingLog GetLastGenderizingLog();

        /// <summary>
        /// Returns a sequence, unlike GetLastGeocodingLog, which returns a single log.
        /// </summary>
        IEnumerable<GeocodingLog> GetLastGeocodingAndDistanceLogs();

        GeocodingLog GetLastGeocodingLog();

        IEnumerable<License> GetLicensesReadyForRenewal();

        /// <summary>
        /// Builds the match data from a facility session reservation id. The overload below builds
        /// it from a facility id and a Player instead.
        /// </summary>
        MatchDataTransportModel GetMatchDataTransportModelForFacilitySessionReservation(Guid id);

        MatchDataTransportModel GetMatchDataTransportModelForPlayer(Guid facilityId, Player player);

        IEnumerable<GlobalPlayerRanking> GetPlayersFromFacility(Facility facility, CouponGroupType couponGroupType);

        void InsertCoupon(Coupon coupon);

        void InsertFacilityLog(FacilityAutoEmailLog facilityAutoEmailLog);

        void InsertMailMessage(MailMessage mailMessage);

        void InsertMailMessageLog(MailMessageLog mailMessageLog);

        void InsertPlayerLog(PlayerAutoEmailLog playerAutoEmailLog);

        /// <summary>
        /// Expects the id of a mail message log, for example one written through
        /// InsertMailMessageLog, to tie the send to the reservation.
        /// </summary>
        void MarkSessionSummaryAsSent(Guid facilitySessionReservationId, Guid mailMessageLogId);

        /// <summary>
        /// Stores one player-to-facility distance, the counterpart of the geocoding logs above.
        /// </summary>
        void SavePlayerFacilityDistance(PlayerFacilityDistance playerFacilityDistance);

        void UpdateMailMessage(MailMessage mailMessage);

        /// <summary>
        /// Gets the latest license based on the facility id and license feature grouping
        /// </summary>
        License GetFacilityLicense(Guid facilityId, LicenseFeatureGrouping licenseType);

        /// <summary>
        /// Daily usage reports split their inputs: the email list depends on the facility alone,
        /// while matches and unranked matches also take a start and end date.
        /// </summary>
        List<string> GetDailyUsageUserEmails(Facility facility);
        List<Match> GetDailyUsageMatches(Facility facility, DateTime startDate, DateTime endDate);
        List<UnrankedMatch> GetDailyUsageUnrankedMatches(Facility facility, DateTime startDate, DateTime endDate);      
        /// <summary>
        /// Reservation reports follow the same split: emails by facility, sessions by date range.
        /// </summary>
        List<string> GetDailyReservationsUserEmails(Facility facility);
        List<FacilitySession> GetDailyReservationsFacilitySessions(Facility facility, DateTime startDate, DateTime endDate);

        /// <summary>
        /// Gets all automatic emails assigned to a facility
        /// </summary>
        IEnumerable<AutomaticEmail> GetAutomaticEmails(Guid facilityId);

        /// <summary>
        /// Gets all automatic emails
        /// </summary>
        IEnumerable<AutomaticEmail> GetAutomaticEmails();

        /// <summary>
        /// Save automatic emails
        /// </summary>
        void SaveAutomaticEmails(Guid facilityId, int ownerId, List<AutomaticEmail> automaticEmails);

        /// <summary>
        /// Get recipients for automatic emails of accounts that meet the specified type
        /// </summary>
        IEnumerable<AutomaticEmailRecipientTransportModel> GetAutomaticEmailRecipientsFromAccounts
            (
                Guid automaticEmailId,
                AutomaticEmailType type,
                Guid companyId,
                Guid facilityId,
                double minutesToAutomaticEmail,
                double? minutesToPreviousAutomaticEmail,
                AutomaticEmailCancelFlags cancelFlags
            );

        /// <summary>
        /// Get recipients for automatic emails from reservations based on type
        /// </summary>
        IEnumerable<AutomaticEmailRecipientTransportModel> GetAutomaticEmailRecipientsFromReservations
            (
                Guid automaticEmailId,
                AutomaticEmailType type,
                Guid companyId,
                Guid facilityId,
                double minutesToAutomaticEmail,
                double? minutesToPreviousAutomaticEmail,
                AutomaticEmailCancelFlags cancelFlags
            );

        /// <summary>
        /// Get recipients for automatic emails from survey responses
        /// </summary>
        IEnumerable<AutomaticEmailRecipientTransportModel> GetAutomaticEmailRecipientsFromSurveyResponses
            (
                Guid automaticEmailId,
                AutomaticEmailType type,
                Guid companyId,
                Guid facilityId,
                double minutesToAutomaticEmail,
                double? minutesToPreviousAutomaticEmail,
                AutomaticEmailCancelFlags cancelFlags
            );

        /// <summary>
        /// Same parameters as the other recipient queries, including the nullable
        /// minutesToPreviousAutomaticEmail, plus a TimeZoneInfo. Among the recipient queries, only
        /// this one receives a time zone.
        /// </summary>
        IEnumerable<AutomaticEmailRecipientTransportModel> GetAutomaticEmailRecipientsFromSessions
            (
                Guid automaticEmailId,
                AutomaticEmailType type,
                Guid companyId,
                Guid facilityId,
                double minutesToAutomaticEmail,
                double? minutesToPreviousAutomaticEmail,
                AutomaticEmailCancelFlags cancelFlags,
                TimeZoneInfo timeZoneInfo
            );

        /// <summary>
        /// Uses a UTC from and to date window instead of minute offsets, and takes no type or
        /// company id.
        /// </summary>
        IEnumerable<AutomaticEmailRecipientTransportModel> GetAutomaticEmailRecipientsForSummaries
            (
                Guid automaticEmailId,
                Guid facilityId,
                DateTime fromDateUtc,
                DateTime toDateUtc,
                AutomaticEmailCancelFlags cancelFlags
            );
        /// <summary>
        /// Takes a count, owner, email and group types, company, a start and end time, an amount
        /// and a coupon type, and returns one CouponGroup rather than a list of coupons.
        /// </summary>
        CouponGroup GetCoupons(int count, int ownerId, Guid automaticEmailId, AutomaticEmailType emailType, CouponGroupType groupType, Guid companyId, DateTime startDateTime, DateTime endDateTime, Double amount, CouponType couponType);


    }
}
