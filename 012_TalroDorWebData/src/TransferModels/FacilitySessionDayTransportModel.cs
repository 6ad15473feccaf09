/*
 * Describes one scheduled session on a facility field for a given day, holding its timing, price
 * and tax, slot limits, discounts, payment settings and the caller's standing toward it. The full
 * constructor copies each argument into a settable property. The third and parameterless
 * constructors chain into it with fixed defaults, while the short constructor sets only identity,
 * timing and display fields and leaves the rest at their type defaults. CostWithAutoDiscount,
 * SessionDateTimeLocal, CanReserve and IsTalroDorExtreme are recomputed from the current property
 * values on each read, so later assignments change them. SessionDateTime is treated as UTC
 * throughout.
 */
using System;
using System.Collections.Generic;
using TalroDor.Common.Enums;
using TalroDor.Common.Interfaces;
using TalroDor.Web.Data.Models;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;

namespace TalroDor.Web.Data.TransferModels
{
    public class FacilitySessionDayTransportModel : IFacilitySessionDayTransportModel
    {
        /// <summary>
        /// This is one of four fixed facility ids used by IsTalroDorExtreme. It is public, while
        /// the other three are private.
        /// </summary>
        public static readonly Guid SolrotraFacilityId = new Guid("59ac5ea4-1578-421a-81b5-3896850e190e");
        /// <summary>
        /// These defaults feed the constructor chain: the parameterless constructor uses all three,
        /// and the third constructor uses only the minimum slots and group size, taking its maximum
        /// slots from the caller.
        /// </summary>
        private const int DefaultMaximumSlots = 30;
        private const int DefaultMinimumSlots = 1;
        private const int DefaultMaxGroupSize = 8;
        private static readonly Guid MadisonFacilityId = new Guid("0b5311ae-c44d-42a9-90b9-a1526ebfe756");
        private static readonly Guid ChicagoWestFacilityId = new Guid("55d7b3a3-cbcf-4c48-bd1a-026f63991f0e");
        private static readonly Guid PosFacilityId = new Guid("7bc98965-0a46-47b3-996b-464241edc0ea");

        /// <summary>
        /// One hour; only the parameterless constructor uses it, as the session duration.
        /// </summary>
        private static readonly TimeSpan DefaultDuration = new TimeSpan(1, 0, 0);

        /// <summary>
        /// Price given to a parameterless instance; the other constructors take cost from the
        /// caller or, for the short one, leave it at 0.
        /// </summary>
        private static readonly decimal DefaultCost = 30.0M;

        /// <summary>
        /// Copies each argument to its property with no checks, renaming duration to
        /// SessionDuration and the facilitySessionType names to SessionType names. ReservationNote
        /// is not a parameter and stays null until assigned.
        /// </summary>
        public FacilitySessionDayTransportModel(
            bool dateSpecificData,
            Guid companyId,
            Guid facilityId,
            decimal taxPercentage,
            Guid sessionId,
            Guid sessionTypeId,
            Guid? companySessionCategoryId,
            string name,
            Guid fieldId,
            string fieldName,
            decimal tax,
            bool includeTax,
            TimeSpan duration,
            DateTime sessionDateTime,
            decimal cost,
            int assignedSlots,
            bool hasOpenReservationCodes,
            bool isUserAssigned,
            bool isUserFullPaid,
            int maximumSlots,
            int minimumSlots,
            int minimumDaysToReserve,
            bool isOnlineAllowed,
            bool hasOnePersonLimit,
            bool isCouponAllowed,
            string facilitySessionTypeDisplayName,
            string facilitySessionTypeMode,
            bool isGroupsAllowed,
            int maxGroupSize,
            int minimumAge,
            TimeZoneInfo timeZoneInfo,
            bool allowPaymentLater,
            SessionMode sessionMode,
            CurrencyType currencyType,
            string openPayMerchantId,
            string openPayPublicKey,
            Guid inventoryItemId,
            bool difficultyEnabled,
            Guid? autoDiscountId,
            decimal? autoDiscountAmount,
            Guid? membershipAutoDiscountId,
            decimal? membershipAutoDiscountAmount,
            bool isExistingMember,
            bool isActiveMemberToday,
            bool allowSessionTickets,
            bool membersOnly,
            IEnumerable<FacilitySessionReservation> unpaidReservations,
            bool enableAvs)
        {
            DateSpecificData = dateSpecificData;
            CompanyId = companyId;
            FacilityId = facilityId;
            TaxPercentage = taxPercentage;
            SessionId = sessionId;
            Name = name;
            FieldId = fieldId;
            FieldName = fieldName;
            Tax = tax;
            IncludeTax = includeTax;
            SessionDuration = duration;
            SessionDateTime = sessionDateTime;
            Cost = cost;
            AssignedSlots = assignedSlots;
            HasOpenReservationCodes = hasOpenReservationCodes;
            IsUserAssigned = isUserAssigned;
            IsUserFullPaid = isUserFullPaid;
            SessionTypeId = sessionTypeId;
            CompanySessionCategoryId = companySessionCategoryId;
            MaximumSlots = maximumSlots;
            MinimumSlots = minimumSlots;
            MinimumDaysToReserve = minimumDaysToReserve;
            IsOnlineAllowed = isOnlineAllowed;
            HasOnePersonLimit = hasOnePersonLimit;
            IsCouponAllowed = isCouponAllowed;
            SessionTypeDisplayName = facilitySessionTypeDisplayName;
            SessionTypeMode = facilitySessionTypeMode;
            IsGroupsAllowed = isGroupsAllowed;
            MaxGroupSize = maxGroupSize;
            MinimumAge = minimumAge;
            TimeZoneInfo = timeZoneInfo;
            AllowPaymentLater = allowPaymentLater;
            SessionMode = sessionMode;
            CurrencyType = currencyType;
            OpenPayMerchantId = openPayMerchantId;
            OpenPayPublicKey = openPayPublicKey;
            InventoryItemId = inventoryItemId;
            DifficultyEnabled = difficultyEnabled;
            AutoDiscountId = autoDiscountId;
            AutoDiscountAmount = autoDiscountAmount;
            MembershipAutoDiscountId = membershipAutoDiscountId;
            MembershipAutoDiscountAmount = membershipAutoDiscountAmount;
            IsExistingMember = isExistingMember;
            IsActiveMemberToday = isActiveMemberToday;
            AllowSessionTickets = allowSessionTickets;
            MembersOnly = membersOnly;
            UnpaidReservations = unpaidReservations;
            EnableAvs = enableAvs;
        }

        /// <summary>
        /// Sets only these thirteen properties; the rest keep their type defaults, so Cost and
        /// MaximumSlots are 0, FacilityId is empty and SessionMode is its zero value. Traced
        /// through CanReserve with IsOnlineAllowed true: 0 assigned slots &gt;= 0 maximum slots
        /// with no open reservation codes, so it returns false until MaximumSlots or the related
        /// fields are set.
        /// </summary>
        public FacilitySessionDayTransportModel(
            Guid sessionId,
            Guid sessionTypeId,
            Guid? companySessionCategoryId,
            string name,
            Guid fieldId,
            string fieldName,
            TimeSpan duration,
            DateTime sessionDateTime,
            bool isOnlineAllowed,
            string facilitySessionTypeDisplayName,
            TimeZoneInfo timeZoneInfo,
            CurrencyType currencyType,
            IEnumerable<FacilitySessionReservation> unpaidReservations)
        {
            SessionId = sessionId;
            FieldId = fieldId;
            FieldName = fieldName;
            Name = name;
            SessionDuration = duration;
            SessionDateTime = sessionDateTime;
            SessionTypeId = sessionTypeId;
            CompanySessionCategoryId = companySessionCategoryId;
            IsOnlineAllowed = isOnlineAllowed;
            SessionTypeDisplayName = facilitySessionTypeDisplayName;
            TimeZoneInfo = timeZoneInfo;
            CurrencyType = currencyType;
            UnpaidReservations = unpaidReservations;
        }

        /// <summary>
        /// Chains to the full constructor with the caller's session, pricing and discount ids but
        /// fixed values elsewhere: empty company and facility ids, no assigned slots, one minimum
        /// slot, online reservation, coupons and groups allowed with groups of up to 8, US dollars,
        /// and SessionMode cast from int.MaxValue. Both discount amounts are null, so
        /// CostWithAutoDiscount equals Cost, and the non-nullable category id is widened to Guid?.
        /// </summary>
        public FacilitySessionDayTransportModel(
            Guid sessionId,
            Guid sessionTypeId,
            Guid companySessionCategoryId,
            string name,
            Guid fieldId,
            string fieldName,
            decimal tax,
            bool includeTax,
            TimeSpan duration,
            DateTime sessionDateTime,
            decimal cost,
            int maximumSlots,
            TimeZoneInfo timeZoneInfo,
            bool allowPaymentLater,
            Guid inventoryItemId,
            bool difficultyEnabled,
            Guid? autoDiscountId,
            Guid? membershipAutoDiscountId) :
            this(
                false,
                Guid.Empty,
                Guid.Empty,
                0.0M,
                sessionId,
                sessionTypeId,
                companySessionCategoryId,
                name,
                fieldId,
                fieldName,
                tax,
                includeTax,
                duration,
                sessionDateTime,
                cost,
                0,
                false,
                false,
                false,
                maximumSlots,
                DefaultMinimumSlots,
                0,
                true,
                false,
                true,
                string.Empty,
                string.Empty,
                true,
                DefaultMaxGroupSize,
                0,
                timeZoneInfo,
                allowPaymentLater,
                (SessionMode)int.MaxValue,
                CurrencyType.Usd,
                null,
                null,
                inventoryItemId,
                difficultyEnabled,
                autoDiscountId,
                null,
                membershipAutoDiscountId,
                null,
                false,
                false,
                false,
                false,
                null,
                false)
        {
            // Noop
        }

        /// <summary>
        /// Chains to the full constructor with a fresh SessionId on every call, cost 30, 30 maximum
        /// slots, a one-hour duration in UTC and tax included. SessionDateTime is
        /// DateTime.MinValue, so CanReserve is false until it is set: the time left before the
        /// session is far negative, and the zero MinimumDaysToReserve is greater than it.
        /// </summary>
        public FacilitySessionDayTransportModel() :
            this(
                false,
                Guid.Empty,
                Guid.Empty,
                0.0M,
                Guid.NewGuid(),
                Guid.Empty,
                Guid.Empty,
                null,
                Guid.Empty,
                null,
                0.0M,
                true,
                DefaultDuration,
                DateTime.MinValue,
                DefaultCost,
                0,
                false,
                false,
                false,
                DefaultMaximumSlots,
                DefaultMinimumSlots,
                0,
                true,
                false,
                true,
                string.Empty,
                string.Empty,
                true,
                DefaultMaxGroupSize,
                0,
                TimeZoneInfo.Utc,
                false,
                (SessionMode)int.MaxValue,
                CurrencyType.Usd,
                null,
                null,
                Guid.Empty,
                false,
                null,
                null,
                null,
                null,
                false,
                false,
                false,
                false,
                null,
                false)
        {
            // Noop
        }

        public bool DateSpecificData { get; set; }

        public TimeSpan SessionDuration { get; set; }

        public DateTime SessionDateTime { get; set; }

        public Guid CompanyId { get; set; }

        public Guid FacilityId { get; set; }

        public Guid SessionId { get; set; }

        public decimal TaxPercentage { get; set; }

        public Guid FieldId { get; set; }

        /// <summary>
        /// AutoDiscountAmount is the only discount amount this class applies, via
        /// CostWithAutoDiscount; the membership discount values are stored but not read by any
        /// member here.
        /// </summary>
        public Guid? AutoDiscountId { get; set; }

        public decimal? AutoDiscountAmount { get; set; }

        public Guid? MembershipAutoDiscountId { get; set; }

        public decimal? MembershipAutoDiscountAmount { get; set; }

        public string FieldName { get; set; }

        public int AssignedSlots { get; set; }

        public bool HasOpenReservationCodes { get; set; }

        public bool IsUserAssigned { get; set; }

        public bool IsUserFullPaid { get; set; }

        public string Name { get; set; }

        public decimal Cost { get; set; }

        /// <summary>
        /// A missing AutoDiscountAmount counts as 0 and the result is not clamped: with Cost 30 and
        /// a discount of 5 it gives 25, and a discount of 40 gives -10.
        /// </summary>
        public decimal CostWithAutoDiscount => Cost - AutoDiscountAmount.GetValueOrDefault();

        public decimal Tax { get; set; }

        public bool IncludeTax { get; set; }

        public Guid SessionTypeId { get; set; }

        public Guid? CompanySessionCategoryId { get; set; }

        public string SessionTypeMode { get; set; }

        public string SessionTypeDisplayName { get; set; }

        public int MaximumSlots { get; set; }

        public int MinimumSlots { get; set; }

        public int MinimumDaysToReserve { get; set; }

        public bool IsOnlineAllowed { get; set; }

        public bool HasOnePersonLimit { get; set; }

        public bool IsCouponAllowed { get; set; }

        public bool IsGroupsAllowed { get; set; }

        public int MaxGroupSize { get; set; }

        public int MinimumAge { get; set; }

        public TimeZoneInfo TimeZoneInfo { get; set; }

        public bool AllowPaymentLater { get; set; }

        public bool DifficultyEnabled { get; set; }

        /// <summary>
        /// Converts the stored UTC SessionDateTime into the time of TimeZoneInfo through the
        /// ConvertTimeFromUtcIgnoreDst extension on every read; nothing is cached, so changing
        /// either property changes the result.
        /// </summary>
        public DateTime SessionDateTimeLocal => SessionDateTime.ConvertTimeFromUtcIgnoreDst(TimeZoneInfo);

        public SessionMode SessionMode { get; set; }

        public CurrencyType CurrencyType { get; set; }

        public string OpenPayMerchantId { get; set; }

        public string OpenPayPublicKey { get; set; }

        public bool IsExistingMember { get; set; }

        /// <summary>
        /// Holds the sequence given to the constructor without enumerating it; the third and
        /// parameterless constructors pass null.
        /// </summary>
        public IEnumerable<FacilitySessionReservation> UnpaidReservations { get; set; }

        public bool IsActiveMemberToday { get; set; }

        public bool AllowSessionTickets { get; set; }

        public bool MembersOnly { get; set; }

        public bool EnableAvs { get; set; }

        /// <summary>
        /// Evaluates the rules in a fixed order and returns at the first one that decides. An
        /// assigned user may always reserve, even when online reservation is off or the session is
        /// full. Otherwise online reservation must be allowed, a free slot or an open reservation
        /// code must exist, enough days must remain, and a one-person session must be empty. It
        /// reads DateTime.UtcNow, so the answer can change between reads.
        /// </summary>
        public bool CanReserve
        {
            get
            {
                if (IsUserAssigned)
                {
                    return true;
                }

                if (!IsOnlineAllowed)
                {
                    return false;
                }

                // A full session still accepts reservations while open reservation codes exist;
                // for example, 30 of 30 slots with HasOpenReservationCodes true passes this check.
                if (AssignedSlots >= MaximumSlots && !HasOpenReservationCodes)
                {
                    return false;
                }

                // Fractional days are compared: with MinimumDaysToReserve 2 and a session 36 hours
                // away, TotalDays is 1.5, so reservation is refused. A session already in the past
                // gives a negative value and is refused for any MinimumDaysToReserve of 0 or more.
                var timeRemainingBeforeSession = SessionDateTime - DateTime.UtcNow;

                if (MinimumDaysToReserve > timeRemainingBeforeSession.TotalDays)
                {
                    return false;
                }

                // With a one-person limit, a single assigned slot closes the session to others
                // regardless of MaximumSlots.
                if (HasOnePersonLimit && AssignedSlots > 0)
                {
                    return false;
                }

                return true;
            }
        }

        public Guid InventoryItemId { get; set; }

        /// <summary>
        /// True only when FacilityId equals one of the four fixed ids. Instances from the short,
        /// third and parameterless constructors have an empty FacilityId and so give false until
        /// FacilityId is set.
        /// </summary>
        public bool IsTalroDorExtreme => FacilityId.Equals(SolrotraFacilityId) || FacilityId.Equals(MadisonFacilityId) || FacilityId.Equals(ChicagoWestFacilityId) || FacilityId.Equals(PosFacilityId);

        /// <summary>
        /// No constructor sets this, so it is null until assigned.
        /// </summary>
        public string ReservationNote { get; set; }
    }
}
