/*
 * Facility details returned by license authentication: address, contact, tax and time zone, the
 * customer licenses, and settings such as AlienModeEnabled and MaxDaysForUpdate.
 */
using System;
using System.Collections.Generic;

using TalroDor.Common.Enums;

namespace TalroDor.Common.Services
{
    public interface IFacilityLicenseAuthenticationResult
    {
        string Address { get; }
        string AddressLine1 { get; }
        string AddressLine2 { get; }
        string City { get; }
        CustomerLicense[] CustomerLicenses { get; }
        string Email { get; }
        Guid FacilityId { get; }
        string Name { get; }
        string PhoneNumber { get; }
        string State { get; }
        string TimeZoneInfoId { get; }
        string WebsiteUrl { get; }
        string ZipCode { get; }
        decimal Tax { get; }

        string TaxRegistrationNumber { get; }

        bool AlienModeEnabled { get; }

        int MaxDaysForUpdate { get; }

        IList<string> GetFeatureComponents();

        /// <summary>
        /// Returns LicenseFeatureGrouping values. Their numbers start at 1, so 0 never names a
        /// grouping.
        /// </summary>
        IList<LicenseFeatureGrouping> GetFeatureGroupings();
    }
}
