using System.Linq;
using TalroDor.Web.Data.Models;

namespace TalroDor.Web.Data.Helpers
{
    /// <summary>
    /// Class NameClause.
    /// </summary>
    public class NameClause : BaseSearchClause
    {
        /// <summary>
        /// The key name
        /// </summary>
        public const string KeyName = "name:";
        /// <summary>
        /// The short key name
        /// </summary>
        public const string ShortKeyName = "n:";

        /// <summary>
        /// Initializes a new instance of the <see cref="NameClause"/> class.
        /// </summary>
        /// <param name="keyWord">The key word.</param>
        public NameClause(string keyWord) : base(keyWord)
        {
        }

        /// <summary>
        /// Filters the specified companies.
        /// </summary>
        /// <param name="companies">The companies.</param>
        /// <returns>IQueryable<Company>.</returns>
        public override IQueryable<Company> Filter(IQueryable<Company> companies)
        {
            // Name covers the company name, usernames (not emails), facility names and location
            // names.
            return companies.Where(x =>x.Name.Contains(KeyWord) ||
                                           x.CompanyUsers.Any(n => n.User.UserName.Contains(KeyWord)) ||
                                           x.Facilities.Any(n => n.Name.Contains(KeyWord)) ||
                                           x.Facilities.Any(n => n.LocationName.Contains(KeyWord)) ||
                                           x.Facilities.Any(n => n.FacilityUsers.Any(o => o.User.UserName.Contains(KeyWord))));
        }
    }
}
