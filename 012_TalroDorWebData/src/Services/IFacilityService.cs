/*
 * Declares the data-access contract for facilities and the records attached to them: fields,
 * sessions and session days, reservations and reservation codes, staff and guest accounts,
 * dashboards and reports, inventory, gift cards, discounts, shifts and bank deposits, unranked
 * sessions and leaderboards. Most lookups are keyed by a facility, company, session or reservation
 * Guid. Many time-bounded queries take a UTC start and end pair, while a few take local dates
 * instead. Results are entity models, transport models, or DatabaseOperationResult values that
 * callers must inspect after saves and deletes. Only GetFacilitySessionSummariesAsync returns a
 * Task; every other member is synchronous.
 */
using TalroDor.Web.Data.Enums;
using TalroDor.Web.FrostyApi.Data.Common.Enums;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TalroDor.Web.Data.TransferModels;
using TalroDor.Web.Data.Models;

namespace TalroDor.Web.Data.Services
{
    /// <summary>
    /// Every implementing class must supply each member declared here, so adding a member breaks
    /// all existing implementations until they add it too.
    /// </summary>
    public interface IFacilityService
    {
        #region * facility *

        /// <summary>
        /// Keyed by an int user id, unlike GetFacility below, which takes the facility's Guid.
        /// </summary>
        Facility GetPlayerHomeFacility(int userId);
        Facility GetFacility(Guid id);
        /// <summary>
        /// The three GetFacilities overloads take no argument, an int user id, or a Guid company
        /// id. Because int and Guid are distinct types, the static type of the argument picks the
        /// overload.
        /// </summary>
        IEnumerable<Facility> GetFacilities();
        IEnumerable<Facility> GetFacilities(int userId);
        IEnumerable<Facility> GetFacilities(Guid companyId);
        /// <summary>
        /// SessionMode is written with its full PelbeNo.Common.Enums path, which keeps it apart
        /// from any same-named type in the enum namespaces imported at the top.
        /// </summary>
        IEnumerable<Facility> GetRankedFacilities(PelbeNo.Common.Enums.SessionMode sessionMode);
        IEnumerable<Facility> GetRankedFacilitiesWithActiveCalendar(PelbeNo.Common.Enums.SessionMode sessionMode);
        /// <summary>
        /// The feature component is a free string, so it must match the stored key exactly. This
        /// variant checks one facility, and the next one checks a whole company.
        /// </summary>
        bool HasLicenseComponent(Guid facilityId, string featureComponent);
        bool HasLicenseComponentAtCompany(Guid companyId, string featureComponent);
        IEnumerable<Facility> GetUnrankedFacilities();
        void ClearLicenseCache();
        IEnumerable<Facility> GetFacilitiesWithExpiredSquareAccess();
        bool FacilityHasRanking(Guid facilityId);
        /// <summary>
        /// The three overloads check access by user id, by pin, or by pin plus a nullable user id.
        /// A call with only a facility id and a string pin binds to the two-argument form, because
        /// the three-argument form gives userId no default.
        /// </summary>
        bool HasAccessToFacility(Guid facilityId, int userId);
        bool HasAccessToFacility(Guid facilityId, string pin);
        bool HasAccessToFacility(Guid facilityId, string pin, int? userId);
        /// <summary>
        /// The pin is resolved within the given facility id, not globally.
        /// </summary>
        User GetUserFromPin(Guid facilityId, string pin);

        IEnumerable<FacilityField> GetFacilityFields(Guid facilityId);

        FacilityField GetFacilityField(Guid facilityFieldId);

        FacilitySession GetFacilitySession(Guid facilitySessionId);

        /// <summary>
        /// Callers that omit limit pass 0.
        /// </summary>
        IEnumerable<FacilitySession> GetFacilitySessions(Guid facilityId, int limit = 0);

        /// <summary>
        /// This overload and the next share their first four parameters. This one ends with a
        /// required string card id. The next ends with an optional int? user id and an
        /// includeUnpaidReservations flag. A four-argument call binds to the next overload, since
        /// only it can fill the rest from defaults. A literal null as the fifth argument converts
        /// to both string and int?, so the call is ambiguous and needs a cast.
        /// </summary>
        IEnumerable<FacilitySessionDayTransportModel> GetFacilitySessionDays(Guid facilityId,
                                                                                      DateTime utcStart,
                                                                                      DateTime utcEnd,
                                                                                      PelbeNo.Common.Enums.SessionMode sessionModes,
                                                                                      string cardId);


        /// <summary>
        /// With only the four required arguments, userId is null and includeUnpaidReservations is
        /// false.
        /// </summary>
        IEnumerable<FacilitySessionDayTransportModel> GetFacilitySessionDays(Guid facilityId,
                                                                                      DateTime utcStart,
                                                                                      DateTime utcEnd,
                                                                                      PelbeNo.Common.Enums.SessionMode sessionModes,
                                                                                      int? userId = null,
                                                                                      bool includeUnpaidReservations = false);

        /// <summary>
        /// Takes a local calendar date, while the next method takes a UTC date-time. Both are plain
        /// DateTime parameters, so nothing in the signature stops a value in the wrong clock from
        /// being passed.
        /// </summary>
        IEnumerable<FacilitySessionDayTransportModel> GetFacilitySessionsForLocalDateUntil3AM(Guid facilityId,
                                                                      DateTime localDate,
                                                                      PelbeNo.Common.Enums.SessionMode sessionModes,
                                                                      int? userId = null);

        IEnumerable<FacilitySessionDayTransportModel> GetFacilitySessionsForUtcDateUntil3AM(Guid facilityId,
                                                                             DateTime utcDateTime,
                                                                             PelbeNo.Common.Enums.SessionMode sessionModes,
                                                                             int? userId = null);

        /// <summary>
        /// A two-argument call passes null for userId, false for getUnpaidReservations and true for
        /// validateAutoDiscount. Skipping discount validation therefore has to be asked for
        /// explicitly.
        /// </summary>
        FacilitySessionDayTransportModel GetFacilitySessionDay(Guid facilitySessionId, DateTime sessionDate, int? userId = null, bool getUnpaidReservations = false, bool validateAutoDiscount = true);

        IEnumerable<FacilitySessionTeamTransportModel> GetFacilitySessionTeamsTransport(Guid facilitySessionId, DateTime utcSessionDate);



        #region * Reservations *
        /// <summary>
        /// Two overloads: one looks up reservations by session id and UTC session date, the other
        /// by a single reservation code id.
        /// </summary>
        IEnumerable<FacilitySessionReservation> GetFacilitySessionReservations(Guid facilitySessionId, DateTime utcSessionDate);

        IEnumerable<FacilitySessionReservation> GetFacilitySessionReservations(Guid reservationCodeId);

        /// <summary>
        /// Takes only a UTC date and no facility id, so it is not scoped to one facility.
        /// </summary>
        IEnumerable<FacilitySessionReservation> GetAllFacilitySessionReservationsNextLocalDay(DateTime utcDate);

        /// <summary>
        /// Unlike GetFacilitySessionReservations, this returns transport models and also takes a
        /// SessionMode.
        /// </summary>
        IEnumerable<FacilitySessionReservationTransportModel> GetFacilitySessionReservationsTransport(Guid facilitySessionId, DateTime utcSessionDate, PelbeNo.Common.Enums.SessionMode sessionMode);

        IEnumerable<ReservationCode> GetFacilitySessionReservationCodes(Guid facilitySessionId, DateTime utcSessionDate);

        /// <summary>
        /// Identifies a reservation by an int player id, a session id and a UTC date. The overload
        /// further down takes the reservation's own Guid instead.
        /// </summary>
        FacilitySessionReservation GetFacilitySessionReservation(int playerId, Guid facilitySessionId, DateTime utcDate);

        /// <summary>
        /// The code text is matched together with a session id and a session date, not on its own.
        /// </summary>
        ReservationCode GetReservationCode(string reservationCode, Guid facilitySessionId, DateTime sessionDate);

        ReservationCode GetReservationCodeFromOrder(Guid orderId);

        ReservationCode GetFacilityReservationCode(Guid reservationCodeId);

        /// <summary>
        /// Takes startDate before facilityId, the reverse of the facility-first order used by most
        /// members here.
        /// </summary>
        IEnumerable<ReservationCode> GetFacilityReservationCodes(DateTime startDate, Guid facilityId);

        IEnumerable<FacilitySessionReservation> GetFacilitySessionReservationsByReservationCode(Guid reservationCodeId);

        #endregion

        #endregion

        #region * user *



        /// <summary>
        /// A manager is resolved from a code string scoped to one session id.
        /// </summary>
        User GetManagerFromCode(Guid facilitySessionId, string managerCode);

        List<string> GetCompanyAndFacilityUsersByEmailAddress(string emailAddress);

        /// <summary>
        /// Both flags default to false, so a one-argument call passes false for includeRoles and
        /// filterOutLockedAccounts.
        /// </summary>
        List<FacilityUser> GetFacilityUsers(Guid facilityId, bool includeRoles = false, bool filterOutLockedAccounts = false);

        List<UserTransportModel> GetEmployeeAccounts(Guid facilityId);

        /// <summary>
        /// The overloads resolve a facility user by int id or by user name string.
        /// </summary>
        FacilityUser GetFacilityUser(int userId);
        FacilityUser GetFacilityUser(string userName);
        List<Player> GetFacilityGuestAccounts(Guid facilityId);

        List<FacilitySessionType> GetFacilitySessionTypes(Guid facilityId);
        FacilitySessionType GetFacilitySessionType(Guid facilitySessionTypeId);
        List<FacilityWaiver> GetFacilityWaivers(Guid facilityId);
        FacilityWaiver GetFacilityWaiver(Guid facilityWaiverId);

        List<Guid> GetAssociatedPlayerFacilities(int playerId);

        /// <summary>
        /// Both include flags default to false, so extra role and company data must be requested
        /// explicitly.
        /// </summary>
        User GetUser(string username, bool includeRoles = false, bool includeCompanyAndFacilityData = false);
        #endregion

        #region * dashboards *
        /// <summary>
        /// Takes lists of session ids and company session category ids alongside the UTC range.
        /// </summary>
        IEnumerable<OperationalDashboardTransportModel> GetOperationalMetrics(Guid facilityid, DateTime utcStart, DateTime utcEnd, List<Guid> facilitySessions, List<Guid> companySessionCategories);

        IEnumerable<GameModeTypeCountTransportModel> GetOperationalMetricGameModeTypes(IEnumerable<Guid> facilitySessionIds, DateTime utcStart, DateTime utcEnd);

        /// <summary>
        /// Takes company session category ids but no session list, unlike GetOperationalMetrics.
        /// </summary>
        FinancialDashboardTransportModel GetFinancialMetrics(Guid facilityId, DateTime utcStart, DateTime utcEnd, List<Guid> companySessionCategories);

        List<UnrankedMatch> GetUnrankedMetrics(Guid facilityId, DateTime startDate, DateTime endDate);

        MarketingDashboardTransportModel GetMarketingMetrics(Guid facilityId, DateTime utcStart, DateTime utcEnd);

        List<CustomerMonthMetricTransportModel> GetCustomerMetrics(Guid facilityId, int year);

        IEnumerable<FacebookOfflineEventTransportModel> GetFacebookOfflineEvents(Guid facilityId, DateTime fromDateTimeUtc, DateTime toDateTimeUtc);

        /// <summary>
        /// The AccountingMethod argument is passed straight in by the caller, with no default.
        /// </summary>
        PointOfSalesDashboardTransportModel GetPointOfSalesMetrics(Guid facilityId, DateTime utcStart, DateTime utcEnd, List<Guid> companySessionCategories, AccountingMethod accountingMethod);

        /// <summary>
        /// Shares its parameter list with GetPointOfSalesMetrics but returns an item report.
        /// </summary>
        ItemReportTransportModel GetRevenueByItem(Guid facilityId, DateTime utcStart, DateTime utcEnd, List<Guid> companySessionCategoryIds, AccountingMethod accountingMethod);

        BankDashboardTransportModel GetBankMetrics(Guid facilityId, DateTime utcStart, DateTime utcEnd);
        #endregion

        /// <summary>
        /// Pairs with SaveFacilities: a caller can fetch the facilities, fill them in, and write
        /// the whole list back in one call.
        /// </summary>
        List<Facility> GetFacilitiesWithoutGeocoding();
        void SaveFacilities(List<Facility> facilities);

        #region Status Dashboard
        /// <summary>
        /// MatchType comes from the PelbeNo.Common.Enums namespace, written out in full like
        /// SessionMode.
        /// </summary>
        FacilitySession GetLastFacilitySession(Guid facilityId, PelbeNo.Common.Enums.MatchType matchType);
        /// <summary>
        /// Same name as the Player Handheld Summary overload below, but that one takes a UTC range
        /// and player ids and returns a List of player transport models. This one takes a facility
        /// id and returns an IEnumerable.
        /// </summary>
        IEnumerable<FacilitySessionSummary> GetFacilitySessionSummaries(Guid facilityId);
        #endregion

        /// <summary>
        /// The create methods return the created entity rather than void.
        /// </summary>
        Facility CreateFacility(Facility facility);
        FacilityField CreateFacilityField(FacilityField facilityField);
        FacilitySession CreateFacilitySession(FacilitySession sacilitySession);
        FacilityUser CreateFacilityUser(FacilityUser facilityUser);
        FacilitySessionReservation SavePlayerReservation(FacilitySessionReservation facilitySessionReservation);
        /// <summary>
        /// Reports its outcome as a bool.
        /// </summary>
        bool DeleteReservation(Guid facilitySessionReservationId);
        /// <summary>
        /// Takes transport models rather than the FacilitySessionReservation entity that
        /// SavePlayerReservation accepts.
        /// </summary>
        void SavePlayerReservations(IEnumerable<FacilitySessionReservationTransportModel> reservations);

        /// <summary>
        /// Reports its outcome as a bool.
        /// </summary>
        bool SaveFacilitySessionDay(FacilitySessionDayTransportModel model);

        void SaveTeams(IEnumerable<FacilitySessionTeamTransportModel> teams);

        void SaveReservationCode(ReservationCode reservationCode);

        /// <summary>
        /// endDate is nullable, so null is a valid value to pass.
        /// </summary>
        void SetFacilitySessionEndDate(Guid sessionId, DateTime? endDate);

        void SaveFacilitySession(FacilitySession session);

        /// <summary>
        /// The caller supplies the current and new host addresses, the new device name and a short
        /// device type id. The outcome is reported as a bool.
        /// </summary>
        bool SwapHostDevice(Guid sessionId, string currentHostAddress, string newHostAddress, string newDeviceName, short newDeviceTypeId);

        DatabaseOperationResult SaveFacilitySessionType(FacilitySessionType facilitySessionType);
        DatabaseOperationResult DeleteFacilitySessionType(Guid facilitySessionTypeId);
        /// <summary>
        /// forcePlayerResign has no default, so every caller must choose it explicitly.
        /// </summary>
        DatabaseOperationResult SaveFacilityWaiver(FacilityWaiver facilityWaiver, bool forcePlayerResign);
        DatabaseOperationResult DeleteFacilityWaiver(Guid facilityWaiverId);

        /// <summary>
        /// allowReservationQuantityUpdate has no default, so every caller states whether the
        /// reservation quantity may be updated.
        /// </summary>
        void UpdateReservationCode(ReservationCode reservationCode, bool allowReservationQuantityUpdate);
        void RemoveReservationQuantity(Guid reservationCodeId);

        /// <summary>
        /// The first-match lookups return DateTime? and can yield null. Callers must check for a
        /// value before using it.
        /// </summary>
        DateTime? GetFirstMatchDate(Guid facilityId);
        DateTime? GetFirstMatchDateByCompany(Guid companyId);
        DateTime? GetFirstUnrankedMatchDate(Guid facilityId);

        void UpdateFacility(Facility facility);

        #region Session Categories
        /// <summary>
        /// includeDefault defaults to true, so a one-argument call passes true.
        /// </summary>
        IEnumerable<CompanySessionCategory> GetCompanySessionCategories(Guid companyId, bool includeDefault = true);

        CompanySessionCategory GetCompanySessionCategory(Guid companySessionCategoryId);

        DatabaseOperationResult SaveCompanySessionCategory(CompanySessionCategory companySessionCategory);

        DatabaseOperationResult DeleteCompanySessionCategory(Guid companySessionCategoryId);
        #endregion

        /// <summary>
        /// Takes a whole Facility rather than its id, unlike the other slide members.
        /// </summary>
        IEnumerable<CarouselSlide> GetCarouselSlides(Facility facility);
        void DeleteSlide(Guid id);
        CarouselSlide GetCarouselSlide(Guid id);
        /// <summary>
        /// Updating and inserting are separate calls, so the caller decides which one applies.
        /// </summary>
        void UpdateCarouselSlide(CarouselSlide carouselSlide);
        void InsertCarouselSlide(CarouselSlide carouselSlide);
        void SaveFacilityGeocode(Facility facility);

        IEnumerable<UserNameEmail> UserNameEmailsForFacility(Guid facilityId);
        /// <summary>
        /// Pairs with DeleteCompanySessionCategory and lets a caller check first before a delete
        /// that reports its outcome as a DatabaseOperationResult.
        /// </summary>
        bool CanDeleteCompanySessionType(Guid id);

        IEnumerable<License> GetLicenses(int year);

        #region Player Handheld Summary
        /// <summary>
        /// Filters by a UTC range and a list of int player ids.
        /// </summary>
        List<FacilitySessionSummaryPlayerTransportModel> GetFacilitySessionSummaries(DateTime utcStart, DateTime utcEnd, List<int> playerIds);
        /// <summary>
        /// All inputs arrive in one PlayerWallContentContext object, and the result must be
        /// awaited.
        /// </summary>
        Task<IEnumerable<FacilitySessionSummaryPlayerTransportModel>> GetFacilitySessionSummariesAsync(PlayerWallContentContext playerWallContentContext);
        FacilitySessionSummaryPlayerTransportModel GetFacilitySessionSummaryForReservation(FacilitySessionReservation facilitySessionReservation);
        void EnableCreateCouponFor(Guid facilitySessionSummaryPlayerId);
        /// <summary>
        /// Takes a player, a session and a session date-time, and returns an int.
        /// </summary>
        int CalculateDeltaFor(int playerId, Guid facilitySessionId, DateTime sessionDateTime);
        #endregion

        /// <summary>
        /// Matches on a decimal cost and an int owner id within one facility.
        /// </summary>
        InventoryItem FindSessionInventoryItemByFacilityCostAndType(Guid facilityId, decimal cost, int ownerId);

        /// <summary>
        /// selectDeleted defaults to false, so a one-argument call passes false.
        /// </summary>
        List<InventoryItem> GetInventoryItems(Guid companyId, bool selectDeleted = false);

        /// <summary>
        /// The facility-only overload below takes no category type or selected item.
        /// </summary>
        List<InventoryItem> GetFacilityInventoryItems(Guid facilityId, InventoryCategoryType type, Guid? selectedInventoryItemId = null);

        List<InventoryItem> GetFacilityInventoryItems(Guid facilityId);

        InventoryItem GetInventoryItem(Guid id);

        /// <summary>
        /// selectDeleted defaults to false here as well.
        /// </summary>
        List<InventoryCategory> GetInventoryCategories(Guid companyId, bool selectDeleted = false);

        /// <summary>
        /// CanDeleteInventoryItem and CanDeleteInventoryCategory pair with the Delete methods
        /// below, which report their outcome as a DatabaseOperationResult.
        /// </summary>
        bool CanDeleteInventoryItem(Guid id);

        /// <summary>
        /// Along with the item, the caller passes the saving user's role flags and facility ids.
        /// None of these have defaults.
        /// </summary>
        void SaveInventoryItem(
            InventoryItem inventoryItem,
            bool isAdmin,
            bool isCompanyOverseer,
            IEnumerable<Guid> userFacilityIds);

        InventoryCategory GetInventoryCategory(Guid id);

        void SaveInventoryCategory(InventoryCategory inventoryCategory);

        bool CanDeleteInventoryCategory(Guid id);

        DatabaseOperationResult DeleteInventoryCategory(Guid inventoryCategoryId);

        DatabaseOperationResult DeleteInventoryItem(Guid inventoryItemId);

        /// <summary>
        /// Takes a login date-time limit and a MAC address string along with the facility id.
        /// </summary>
        FacilityLicenseTransport GetFacilityLicenseAccessLogs(Guid facilityId, DateTime lastLoginDateTimeLimit, string macAddress);

        /// <summary>
        /// The parameter is a facility id Guid.
        /// </summary>
        void ResetFacilityLicenseAccessLogs(Guid facility);

        /// <summary>
        /// The caller supplies both the order status and the payment source; the outcome comes back
        /// as a bool.
        /// </summary>
        bool MarkPlayerReservationAsPaid(Guid facilitySessionReservationId, PelbeNo.Common.Enums.OrderStatus orderStatus, PelbeNo.Common.Enums.TransactionPaymentSource transactionPaymentSource);

        #region * CORPORATE FULL DASHBOARD *
        /// <summary>
        /// Takes many facility ids at once along with a request object.
        /// </summary>
        IEnumerable<CorporateFacilityDashboardTransferModel> GetCorporateFacilityDashboardTransferModels(IEnumerable<Guid> facilityIds, LoadCompanyDashboardRequest loadCompanyDashboardRequest);
        #endregion
        /// <summary>
        /// Each toggle takes the reservation id and the value to set, not a flip, and reports its
        /// outcome as a bool.
        /// </summary>
        bool ToggleFacilitySessionReservationHandicap(Guid facilitySessionReservationId, bool disableHandicap);
        bool ToggleFacilitySessionReservationSmgEasyReload(Guid facilitySessionReservationId, bool hasSmgEasyReload);
        /// <summary>
        /// Checks a refund request against an int user id.
        /// </summary>
        bool CanAuthorizeRefund(RefundRequest refundRequest, int userId);

        #region * gift cards *
        /// <summary>
        /// The overloads resolve a gift card by its Guid id or by its redeem code string.
        /// </summary>
        GiftCard GetGiftCard(Guid id);
        GiftCard GetGiftCard(string redeemCode);
        IEnumerable<GiftCard> GetGiftCards(List<string> redeemCodes);
        /// <summary>
        /// SearchForGiftCard returns a GiftCardSearchResults object, while FilterGiftCards returns
        /// plain gift cards for the same company and criteria.
        /// </summary>
        GiftCardSearchResults SearchForGiftCard(Guid companyId, string criteria);
        IEnumerable<GiftCard> FilterGiftCards(Guid companyId, string criteria);
        IEnumerable<GiftCard> GetGiftCardsByCompany(Guid companyId);
        /// <summary>
        /// Reports its outcome as a bool.
        /// </summary>
        bool AssignGiftCardRedeemCode(Guid companyId, Guid giftCardId, string redeemCode);
        IEnumerable<GiftCard> GetGiftCardsToAssign(Guid companyId, bool loadCompletedFromToday);
        #endregion

        FacilityPicture GetFacilityPicture(Guid facilityId);

        /// <summary>
        /// The picture is passed as a string; the outcome is reported as a bool.
        /// </summary>
        bool UpdateFacilityPicture(Guid facilityId, string picture);

        #region * discounts *

        /// <summary>
        /// Keyed by facility, while GetAllCompanyDiscounts is keyed by company.
        /// </summary>
        List<Discount> GetAvailableDiscounts(Guid facilityId);
        List<Discount> GetAllCompanyDiscounts(Guid companyId);
        Discount GetDiscount(Guid id);
        void SaveDiscount(Discount discount);
        /// <summary>
        /// Returns a DatabaseOperationResult, while SaveDiscount returns void.
        /// </summary>
        DatabaseOperationResult DeleteDiscount(Guid id);
        #endregion

        #region * Change Funds *

        IEnumerable<ChangeFund> GetChangeFunds(Guid facilityId);
        void SaveChangeFund(ChangeFund changeFund);
        #endregion

        #region * unpaid reservations *
        /// <summary>
        /// Takes the UTC date before the facility id and returns session-day transport models.
        /// </summary>
        IEnumerable<FacilitySessionDayTransportModel> GetUnpaidFacilitySessionReservations(DateTime utcFromDateTime, Guid facilityId);
        /// <summary>
        /// Overloads GetFacilitySessionReservation above with the reservation's own Guid.
        /// </summary>
        FacilitySessionReservation GetFacilitySessionReservation(Guid id);
        #endregion
        IEnumerable<CompanyUser> GetCompanyUsersFromFacilityId(Guid facilityId);

        #region Shift Reports
        /// <summary>
        /// GetActiveShift and GetLastShift are both keyed by a facility computer id, not a facility
        /// id.
        /// </summary>
        Shift GetActiveShift(Guid facilityComputerId);
        Shift GetLastShift(Guid facilityComputerId);
        void SaveShift(Shift model);
        /// <summary>
        /// Returns the saved SafeDrop, while SaveShift returns void.
        /// </summary>
        SafeDrop SaveSafeDrop(SafeDrop model);
        IEnumerable<Shift> GetBankDepositReadyShifts(Guid facilityId);
        void SaveBankDeposit(BankDeposit bankDeposit);
        /// <summary>
        /// Takes the id of a bank deposit plus the shift ids to attach to it, so the deposit is
        /// referenced by id rather than passed whole.
        /// </summary>
        void SaveBankDepositShifts(Guid bankDepositId, IEnumerable<Guid> shiftIds);
        /// <summary>
        /// Filters a facility's computers by a string.
        /// </summary>
        IEnumerable<FacilityComputer> GetNamedFacilityComputers(Guid facilityId, string filter);
        void SaveFacilityComputer(FacilityComputer facilityComputer);
        /// <summary>
        /// Takes a base session cost and a start time plus an optional inventory item and
        /// auto-discount, either of which may be null, and returns a decimal.
        /// </summary>
        decimal GetFacilitySessionCost(decimal sessionCost, Guid facilityId, DateTime startDateTime, Guid? inventoryItemId, Guid? autoDiscountId);
        #endregion

        #region *** FLEETS ****

        BankDeposit GetLastBankDeposit(Guid facilityId);
        SafeDrop GetLastSafeDrop(Guid facilityComputerId);
        #endregion

        #region *** DAY END REPORT ***
        /// <summary>
        /// Keyed by both user and facility.
        /// </summary>
        FacilityDayReport GetCurrentDayReport(int userId, Guid facilityId);
        /// <summary>
        /// Takes a date range, with no UTC prefix in the parameter names.
        /// </summary>
        IEnumerable<FacilityDayReport> GetDayReports(Guid facilityId, DateTime startDateTime, DateTime endDateTime);

        void SaveDayReport(FacilityDayReport dayReport);

        #endregion

        /// <summary>
        /// Keyed by an int player id.
        /// </summary>
        void CancelPlayerMembership(int playerId);

        /// <summary>
        /// Takes the stored reservation and a transport model; the outcome is reported as a bool.
        /// </summary>
        bool UpdateExistingReservation(FacilitySessionReservation existingReservation, ReservationTransportModel model);

        #region *** UNRANKED ***
        /// <summary>
        /// Keyed by facility and a session date.
        /// </summary>
        IEnumerable<UnrankedSession> GetUnrankedSessions(Guid facilityId, DateTime sessionDate);
        UnrankedSession GetUnrankedSession(Guid id);
        IEnumerable<UnrankedTemplate> GetUnrankedTemplates(Guid facilityId);
        void SaveUnrankedSession(UnrankedSession session);
        void SaveUnrankedSessionGroup(UnrankedSessionGroup group);
        void SaveUnrankedTemplate(UnrankedTemplate template);
        /// <summary>
        /// Saves a batch of teams in one call.
        /// </summary>
        void SaveUnrankedSessionTeams(IEnumerable<UnrankedSessionTeam> teams);
        void DeleteUnrankedTemplate(Guid templateId);
        void DeleteUnrankedSession(Guid sessionId);
        #endregion
        /// <summary>
        /// Identifies equipment by a Zigbee address string within one facility; the method returns
        /// nothing.
        /// </summary>
        void ToggleFacilityEquipmentDisable(string zigbeeAddress, Guid facilityId);
        IEnumerable<FacilityEquipment> GetDisabledFacilityEquipment(Guid facilityId);
        void SaveOrUpdateOAuthConnection(CompanyOAuthConnection oAuthConnection);
        /// <summary>
        /// Looks up a connection by facility and provider, while DeleteOAuthConnection takes the
        /// connection's own id.
        /// </summary>
        CompanyOAuthConnection GetOAuthConnection(Guid facilityId, OAuthProvider provider);
        void DeleteOAuthConnection(Guid id);
        /// <summary>
        /// The overloads resolve a ticket by company and code, or by its Guid. GetSessionTickets
        /// takes the same company and code but returns a list.
        /// </summary>
        GiftTicket GetSessionTicket(Guid companyId, string code);
        GiftTicket GetSessionTicket(Guid id);
        List<GiftTicket> GetSessionTickets(Guid companyId, string code);
        IEnumerable<GiftTicketTransactionTransportModel> GetSessionTicketTransactions(Guid sessionTicketId);
        /// <summary>
        /// All six parameters are required, including one inventory category id and one company
        /// session category id.
        /// </summary>
        List<PointOfSalesInventoryCategoryBreakDownTransportModel> GetPointOfSalesInventoryCategoryBreakDown(Guid facilityId, DateTime utcStart, DateTime utcEnd, AccountingMethod accountingMethod, Guid inventoryCategoryId, Guid companySessionCategory);

        #region * Playlists *

        /// <summary>
        /// Both ids are nullable, so either may be passed as null.
        /// </summary>
        UnrankedMatch GetLatestUnrankedMatch(Guid? facilityId, Guid? facilityComputerId);
        /// <summary>
        /// Compares two int ids: the current user and a player.
        /// </summary>
        bool HasAccessToPlayer(int currentUserId, int playerId);
        #endregion
        /// <summary>
        /// Takes only a year, with no facility or company id.
        /// </summary>
        RevenueShareDataTransportModel GetRevenueShareLocationReport(int year);
        #region Leaderboards
        List<FacilityLeaderboard> GetLeaderboards(Guid facilityId);
        FacilityLeaderboard GetLeaderboard(Guid id);

        /// <summary>
        /// Returns a DatabaseOperationResult, while DeleteLeaderboard returns void.
        /// </summary>
        DatabaseOperationResult SaveFacilityLeaderboard(FacilityLeaderboard leaderboard);

        void DeleteLeaderboard(Guid id);
        #endregion
    }
}
