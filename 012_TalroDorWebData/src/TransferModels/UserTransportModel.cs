/*
 * Wraps a user's facility and company user records and exposes them through IUserTransportModel's
 * interface types by explicit implementation.
 */
using TalroDor.Common.Interfaces;
using TalroDor.Web.FrostyApi.Data.Common.Interfaces;
using TalroDor.Web.Data.Models;

namespace TalroDor.Web.Data.TransferModels
{
    public class UserTransportModel : IUserTransportModel
    {
        public FacilityUser FacilityUser { get; set; }
        public CompanyUser CompanyUser { get; set; }
        public bool IsManagerOrHigher { get; set; }

        IFacilityUser IUserTransportModel.FacilityUser { get { return FacilityUser; } }

        ICompanyUser IUserTransportModel.CompanyUser { get { return CompanyUser; } }

        /// <summary>
        /// Uses the facility user's id first, falls back to the company user's id, and returns 0
        /// when neither is set.
        /// </summary>
        public int UserId { get { return FacilityUser?.UserId ?? CompanyUser?.UserId ?? 0; } }


    }
}
