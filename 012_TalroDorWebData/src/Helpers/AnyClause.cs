/*
 * Narrows a company query to those where the search keyword appears anywhere in the searchable
 * fields, used when a term has no recognised field prefix. The base constructor first strips
 * double quotes and any text up to a colon after the first character. Filter only adds a Where
 * step, so the clauses chain together.
 */
using System.Linq;
using TalroDor.Web.Data.Models;

namespace TalroDor.Web.Data.Helpers
{
    /// <summary>
    /// Class AnyClause.
    /// </summary>
    public class AnyClause : BaseSearchClause
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AnyClause"/> class.
        /// </summary>
        /// <param name="keyWord">The key word.</param>
        public AnyClause(string keyWord) : base(keyWord)
        { }

        /// <summary>
        /// Filters the specified companies.
        /// </summary>
        /// <param name="companies">The companies.</param>
        /// <returns>IQueryable<Company>.</returns>
        public override IQueryable<Company> Filter(IQueryable<Company> companies)
        {
            // A company passes if any one of these substring tests holds. For example, the keyword
            // "Acme" keeps a company whose facility is named "Acme East" even if no other field
            // matches.
            return companies.Where(x => x.Name.Contains(KeyWord) ||
                                        x.CompanyUsers.Any(n => n.User.Email.Contains(KeyWord)) ||
                                        x.CompanyUsers.Any(n => n.User.UserName.Contains(KeyWord)) ||
                                        x.CompanyUsers.Any(n => n.User.Email.Contains(KeyWord)) ||
                                        x.Facilities.Any(n => n.Email.Contains(KeyWord)) ||
                                        x.Facilities.Any(n => n.Phone.Contains(KeyWord)) ||
                                        x.Facilities.Any(n => n.Name.Contains(KeyWord)) ||
                                        x.Facilities.Any(n => n.LocationName.Contains(KeyWord)) ||
                                        x.Facilities.Any(n => n.FacilityUsers.Any(o => o.User.Email.Contains(KeyWord))) ||
                                        x.Facilities.Any(n => n.FacilityUsers.Any(o => o.User.UserName.Contains(KeyWord))));
        }
    }
}
