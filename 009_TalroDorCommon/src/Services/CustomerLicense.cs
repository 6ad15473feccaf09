/*
 * Pairs a LicenseFeatureGrouping with an EndDateTime that may be null; the empty constructor lets
 * XmlSerializer build it when a license is loaded.
 */
using System;
using TalroDor.Common.Enums;

namespace TalroDor.Common.Services
{
    public class CustomerLicense
    {
        public CustomerLicense(DateTime? endDateTime, LicenseFeatureGrouping licenseFeatureGrouping)
        {
            EndDateTime = endDateTime;
            LicenseFeatureGrouping = licenseFeatureGrouping;
        }

        public CustomerLicense()
        {
        }

        public DateTime? EndDateTime { get; set; }

        public LicenseFeatureGrouping LicenseFeatureGrouping { get; set; }
    }
}
