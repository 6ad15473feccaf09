/*
 * Carries a facility's identity, contact, address and tax details, its CustomerLicense entries and
 * its update allowance, as stored inside CombatLicense. Both public constructors route through one
 * private constructor. One copies every field from an IFacilityLicenseAuthenticationResult; the
 * other fills defaults. XmlSerializer writes only the read/write properties, so the get-only
 * Address and PhoneNumberAndWebsite are rebuilt from their parts.
 */
using System;

namespace TalroDor.Common.Services
{
    public class Customer
    {
        /// <summary>
        /// Reads each member of the result once; passing null throws NullReferenceException before
        /// any field is set.
        /// </summary>
        public Customer(IFacilityLicenseAuthenticationResult facilityLicenseAuthenticationResult)
            : this(
                  facilityLicenseAuthenticationResult.FacilityId,
                  facilityLicenseAuthenticationResult.Name,
                  facilityLicenseAuthenticationResult.PhoneNumber,
                  facilityLicenseAuthenticationResult.WebsiteUrl,
                  facilityLicenseAuthenticationResult.Email,
                  facilityLicenseAuthenticationResult.AddressLine1,
                  facilityLicenseAuthenticationResult.AddressLine2,
                  facilityLicenseAuthenticationResult.TimeZoneInfoId,
                  facilityLicenseAuthenticationResult.CustomerLicenses,
                  facilityLicenseAuthenticationResult.City,
                  facilityLicenseAuthenticationResult.State,
                  facilityLicenseAuthenticationResult.ZipCode,
                  facilityLicenseAuthenticationResult.Tax,
                  facilityLicenseAuthenticationResult.TaxRegistrationNumber,
                  facilityLicenseAuthenticationResult.AlienModeEnabled,
                  facilityLicenseAuthenticationResult.MaxDaysForUpdate)
        {
        }

        /// <summary>
        /// Defaults are an empty Guid, empty strings, an empty license array, zero tax,
        /// AlienModeEnabled false and MaxDaysForUpdate 14. Because CombatLicense takes the larger
        /// of this and 15, a default customer gets a 15-day window. XmlSerializer also needs this
        /// parameterless constructor.
        /// </summary>
        public Customer()
            : this(
                  Guid.Empty,
                  string.Empty,
                  string.Empty,
                  string.Empty,
                  string.Empty,
                  string.Empty,
                  string.Empty,
                  string.Empty,
                  new CustomerLicense[0],
                  string.Empty,
                  string.Empty,
                  string.Empty,
                  0,
                  string.Empty,
                  false,
                  14)
        {
        }

        private Customer(Guid facilityId, string name, string phoneNumber, string websiteUrl,
            string email, string addressLine1, string addressLine2, string timeZoneInfoId, CustomerLicense[] customerLicenses,
            string city, string state, string zipCode, decimal tax, string taxRegistrationNumber, bool alienModeEnabled, int maxDaysForUpdate)
        {
            FacilityId = facilityId;
            Name = name;
            PhoneNumber = phoneNumber;
            WebsiteUrl = websiteUrl;
            Email = email;
            AddressLine1 = addressLine1;
            AddressLine2 = addressLine2;
            TimeZoneInfoId = timeZoneInfoId;
            CustomerLicenses = customerLicenses;
            City = city;
            State = state;
            ZipCode = zipCode;
            Tax = tax;
            TaxRegistrationNumber = taxRegistrationNumber;
            AlienModeEnabled = alienModeEnabled;
            MaxDaysForUpdate = maxDaysForUpdate;
        }

        /// <summary>
        /// Joins the two lines with one space, so AddressLine1 "A" and an empty AddressLine2 give
        /// "A " with a trailing space; null lines count as empty.
        /// </summary>
        public string Address => AddressLine1 + " " + AddressLine2;

        public string AddressLine1 { get; set; }

        public string AddressLine2 { get; set; }

        public string City { get; set; }

        public CustomerLicense[] CustomerLicenses { get; set; }

        public string Email { get; set; }

        public Guid FacilityId { get; set; }

        public string Name { get; set; }

        public string PhoneNumber { get; set; }

        /// <summary>
        /// Same pattern: PhoneNumber "P" and a null WebsiteUrl give "P | ".
        /// </summary>
        public string PhoneNumberAndWebsite => PhoneNumber + " | " + WebsiteUrl;

        public string State { get; set; }

        public string TimeZoneInfoId { get; set; }

        public string WebsiteUrl { get; set; }

        public string ZipCode { get; set; }

        public decimal Tax { get; set; }

        public string TaxRegistrationNumber { get; set; }

        public bool AlienModeEnabled { get; set; }

        /// <summary>
        /// Read by CombatLicense.LastActiveDateTimeForLicense. Any value of 15 or less leaves the
        /// window at 15 days, while 30 gives 30 days.
        /// </summary>
        public int MaxDaysForUpdate { get; set; }
    }
}
