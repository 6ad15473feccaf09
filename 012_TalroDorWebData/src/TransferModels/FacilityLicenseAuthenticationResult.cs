/*
 * Carries facility details and licensing for IFacilityLicenseAuthenticationResult. The copy
 * constructor takes every value from a FacilityLicenseTransport and turns each license into a
 * CustomerLicense built from its latest end date and feature grouping. The parameterless
 * constructor leaves all values at their defaults. The two Get methods hand out lists in place of
 * the stored sequences.
 */
using TalroDor.Common.Enums;
using TalroDor.Common.Services;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalroDor.Web.Data.TransferModels
{
    public class FacilityLicenseAuthenticationResult : IFacilityLicenseAuthenticationResult
    {
        public FacilityLicenseAuthenticationResult()
        {
        }

        public FacilityLicenseAuthenticationResult(FacilityLicenseTransport facilityLicenseTransport)
        {
            // HasExceededConcurrentLimit has a private setter, so within this class only this
            // constructor can set it; otherwise it stays false.
            HasExceededConcurrentLimit = facilityLicenseTransport.HasExceededConcurrentLimit;
            
            FacilityId = facilityLicenseTransport.FacilityId;
            FeatureGroupings = facilityLicenseTransport.FeatureGroupings;
            FeatureComponents = facilityLicenseTransport.FeatureComponents;
            Name = facilityLicenseTransport.Name;
            Address = facilityLicenseTransport.Address;
            PhoneNumber = facilityLicenseTransport.PhoneNumber;
            WebsiteUrl = facilityLicenseTransport.WebsiteUrl;
            Email = facilityLicenseTransport.Email;
            AddressLine1 = facilityLicenseTransport.AddressLine1;
            AddressLine2 = facilityLicenseTransport.AddressLine2;
            TimeZoneInfoId = facilityLicenseTransport.TimeZoneInfoId;
            City = facilityLicenseTransport.City;
            State = facilityLicenseTransport.State;
            ZipCode = facilityLicenseTransport.ZipCode;
            Tax = facilityLicenseTransport.Tax;
            TaxRegistrationNumber = facilityLicenseTransport.TaxRegistrationNumber;
            AlienModeEnabled = facilityLicenseTransport.AlienModeEnabled;
            MaxDaysForUpdate = facilityLicenseTransport.MaxDaysForUpdate;
            // ToArray materializes the licenses here, so each latest end date is computed once at
            // construction.
            CustomerLicenses = facilityLicenseTransport.Licenses.Select(x => new CustomerLicense(x.GetLatestEndDate(), x.FeatureGrouping)).ToArray();
        }

        public string City { get; set; }
        public IEnumerable<string> FeatureComponents { get; set; }
        public IEnumerable<LicenseFeatureGrouping> FeatureGroupings { get; set; }

        public bool HasExceededConcurrentLimit { get; private set; }

        public string State { get; set; }

        public string ZipCode { get; set; }
        public string Address { get; set; }

        public string AddressLine1 { get; set; }

        public string AddressLine2 { get; set; }

        public CustomerLicense[] CustomerLicenses { get; set; }

        public string Email { get; set; }

        public Guid FacilityId { get; set; }

        public string Name { get; set; }

        public string PhoneNumber { get; set; }

        public string TimeZoneInfoId { get; set; }

        public string WebsiteUrl { get; set; }
        public decimal Tax { get; set; }

        public string TaxRegistrationNumber { get; set; }
        public bool AlienModeEnabled { get; set; }
        public int MaxDaysForUpdate { get; set; }

        /// <summary>
        /// Returns a new list on each call, or an empty list when FeatureComponents is null.
        /// Callers never get null and can change the list without touching the stored sequence.
        /// </summary>
        public IList<string> GetFeatureComponents()
        {
            return FeatureComponents?.ToList() ?? new List<string>();
        }

        /// <summary>
        /// Same rule as GetFeatureComponents, applied to FeatureGroupings.
        /// </summary>
        public IList<LicenseFeatureGrouping> GetFeatureGroupings()
        {
            return FeatureGroupings?.ToList() ?? new List<LicenseFeatureGrouping>();
        }
    }
}
