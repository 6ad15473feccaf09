using TalroDor.Web.Data.Models;
using System.Collections.Generic;

namespace TalroDor.Web.Data.TransferModels
{
    /// <summary>
    /// Groups the company-level and facility-level user records used for point-of-sale employee
    /// accounts.
    /// </summary>
    public class PointOfSalesEmployeeAccountTransportModel
    {
        public IEnumerable<CompanyUser> CompanyUsers { get; set; }
        public IEnumerable<FacilityUser> FacilityUsers { get; set; }
    }
}
