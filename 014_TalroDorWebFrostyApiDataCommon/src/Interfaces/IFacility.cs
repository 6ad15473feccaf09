/*
 * Describes one facility: its address and geocode, contact details, tax and currency, time zone,
 * payment switches, HTML content blocks and Google listing settings. LocationDisplayName,
 * LocationDisplayNameAndName, AddressCityStateZip and TimeZoneInfo are get-only, so callers cannot
 * assign them through this interface.
 */
using System;
using TalroDor.Common.Enums;

namespace TalroDor.Web.FrostyApi.Data.Common.Interfaces
{
    public interface IFacility
    {
        string AddressLine2 { get; set; }

        string BoxOneHtmlContent { get; set; }

        string BoxTwoHtmlContent { get; set; }

        decimal BreakEven { get; set; }

        string ReservationNote { get; set; }

        string PrintedNote { get; set; }
        
        /// <summary>
        /// Guid of the owning ICompany.
        /// </summary>
        Guid CompanyId { get; set; }

        string CountryCode { get; set; }

        CurrencyType CurrencyType { get; set; }

        string Email { get; set; }

        bool EnableBarracks { get; set; }
        
        bool EnableFranchiseMode { get; set; }

        bool EnableKioskPayment { get; set; }

        bool EnableOnlinePayment { get; set; }

        GatewayPaymentSource GatewayPaymentSource { get; set; }

        Guid Id { get; set; }

        bool IsDisabled { get; set; }

        string LegalHtmlContent { get; set; }

        string ListingGroup { get; set; }

        string LocationDescription { get; set; }

        string LocationDisplayName { get; }

        string LocationDisplayNameAndName { get; }

        string LocationName { get; set; }

        string MapAddress { get; set; }

        string Name { get; set; }

        string Phone { get; set; }

        string StateAbbreviation { get; set; }

        /// <summary>
        /// Decimal, like BreakEven, so money and rate values avoid binary floating-point rounding.
        /// </summary>
        decimal Tax { get; set; }

        string TaxRegistrationNumber { get; set; }

        /// <summary>
        /// Get-only object; the zone is stored and changed through TimeZoneInfoId.
        /// </summary>
        TimeZoneInfo TimeZoneInfo { get; }

        string TimeZoneInfoId { get; set; }

        string WebAddress { get; set; }
        string AddressLine1 { get; set; }
        bool CannotDetermineGeocode { get; set; }
        string City { get; set; }
        /// <summary>
        /// Latitude and Longitude are nullable, so a facility can exist with no coordinates.
        /// </summary>
        double? Latitude { get; set; }
        double? Longitude { get; set; }
        string State { get; set; }
        string ZipCode { get; set; }

        bool AlienModeEnabled { get; set; }

        int MaxDaysForUpdate { get; set; }

        string GoogleLocationAccountId { get; set; }

        string GoogleReviewPage { get; set; }
        string AddressCityStateZip { get; }
        bool EnableAddressVerificationService { get; set; }
    }
}
