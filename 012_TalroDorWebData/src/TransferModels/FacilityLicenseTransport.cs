/*
 * Presents a facility's contact, tax and settings fields together with its licenses, and derives
 * the licensed feature set and concurrent-login state from them. The licenses are copied into an
 * array once, with null treated as none. The access logs are kept as given and enumerated again on
 * each read of HasExceededConcurrentLimit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalroDor.Common.Enums;
using TalroDor.Web.Data.Models;

namespace TalroDor.Web.Data.TransferModels
{
    public class FacilityLicenseTransport
    {
        #region Constructors

        public FacilityLicenseTransport(IEnumerable<License> licenses, IEnumerable<FacilityLicenseAccessLog> facilityLicenseAccessLogs, Facility facility)
        {
            _facility = facility;
            Licenses = licenses?.ToArray() ?? new License[0];
            _facilityLicenseAccessLogs = facilityLicenseAccessLogs;
        }

        #endregion

        #region Public Properties

        public string Address => _facility.AddressLine1 + " " + _facility.AddressLine2;

        public string AddressLine1 => _facility.AddressLine1;

        public string AddressLine2 => _facility.AddressLine2;

        public string City => _facility.City;

        public string Email => _facility.Email;

        public Guid FacilityId => _facility.Id;

        /// <summary>
        /// With no licenses, the only component is "BasicFeature". Otherwise the result holds the
        /// distinct component ids of all licenses, so a component shared by two licenses is listed
        /// once.
        /// </summary>
        public IEnumerable<string> FeatureComponents => HasLicenses ? Licenses.SelectMany(x => x.LicenseComponents.Select(n => n.FeatureComponentId)).Distinct() : new[] { "BasicFeature" };

        public IEnumerable<LicenseFeatureGrouping> FeatureGroupings
        {
            get
            {
                if (!HasLicenses)
                {
                    return new LicenseFeatureGrouping[0];
                }

                var groupings = Licenses.Select(x => x.FeatureGrouping).ToList();
                if (groupings.Contains(LicenseFeatureGrouping.StandardLicense) || groupings.Contains(LicenseFeatureGrouping.LegacyStandardLicense))
                {
                    // When a standard or legacy standard license is present, one LegacyLicense
                    // entry is dropped. List.Remove takes only the first match, so a second
                    // LegacyLicense entry stays in the result.
                    groupings.Remove(LicenseFeatureGrouping.LegacyLicense);
                }

                return groupings;
            }
        }

        public bool HasExceededConcurrentLimit
        {
            get
            {
                // Counts logs whose ignore cut-off is unset or earlier than the last login, and
                // compares that count against the highest license limit. With limits 3 and 5 and
                // six such logs, the result is true. With no licenses, the result is false and the
                // logs are not read.
                return HasLicenses && _facilityLicenseAccessLogs.Count(x => !x.IgnoredBeforeDateTime.HasValue || (x.LastLoginDateTime > x.IgnoredBeforeDateTime && x.IgnoredBeforeDateTime.HasValue)) > MaxConcurrentUserLimit;
            }
        }

        public License[] Licenses { get; }

        public string Name => _facility.Name;

        public string PhoneNumber => _facility.Phone;

        public string State => _facility.State;

        public string TimeZoneInfoId => _facility.TimeZoneInfoId;

        public string WebsiteUrl => _facility.WebAddress;

        public string ZipCode => _facility.ZipCode;

        #endregion

        #region Private Properties

        private bool HasLicenses => Licenses.Any();

        public decimal Tax => _facility.Tax;

        public string TaxRegistrationNumber => _facility.TaxRegistrationNumber;

        public bool AlienModeEnabled => _facility.AlienModeEnabled;

        public int MaxDaysForUpdate => _facility.MaxDaysForUpdate;

        private int MaxConcurrentUserLimit => HasLicenses ? Licenses.Max(x => x.ConcurrentUserLimit) : 0;

        #endregion

        #region Fields

        private readonly Facility _facility;
        private readonly IEnumerable<FacilityLicenseAccessLog> _facilityLicenseAccessLogs;

        #endregion
    }
}
