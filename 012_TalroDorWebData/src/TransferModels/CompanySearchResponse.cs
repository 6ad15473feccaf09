/*
 * Prepares companies for output. It orders them by Name unless sortCompanies is false. For each
 * company it sets every facility's Company reference to null, so the graph has no link back, and
 * replaces Facilities with a list sorted by Name.
 */
using TalroDor.Web.Data.Models;
using System.Collections.Generic;
using System.Linq;

namespace TalroDor.Web.Data.TransferModels
{
    public class CompanySearchResponse
    {
        public CompanySearchResponse(IEnumerable<Company> companies, bool sortCompanies = true)
        {
            Companies = sortCompanies ? companies.OrderBy(x => x.Name) : companies;

            foreach (var company in Companies)
            {
                foreach(var facility in company.Facilities)
                {
                    facility.Company = null;
                }

                company.Facilities = company.Facilities.OrderBy(x => x.Name).ToList();
            }
        }

        public IEnumerable<Company> Companies { get; private set; }
    }
}
