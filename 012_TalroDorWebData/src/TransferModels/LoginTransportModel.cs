/*
 * Carries a login result: a success flag and error text, plus the license details, facility
 * computer, advertisements and facility information.
 */
using TalroDor.Web.Data.Models;
using System.Collections.Generic;

namespace TalroDor.Web.Data.TransferModels
{
    public class LoginTransportModel
    {
        public bool Success { get; set; }
        public string Error { get; set; }
        public FacilityLicenseAuthenticationResult LicenseDetails { get; set; }
        public FacilityComputer FacilityComputer { get; set; }
        public List<IceAdvertisement> Advertisments { get; set; }
        public FacilityInformation FacilityInformation { get; set; }
    }
}
