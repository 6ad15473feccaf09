using System.Linq;
using TalroDor.Web.Data.Models;

namespace TalroDor.Web.Data.Helpers
{
    /// <summary>
    /// Class EmailClause.
    /// </summary>
    public class EmailClause : BaseSearchClause
    {
        /// <summary>
        /// The key name
        /// </summary>
        public const string KeyName = "email:";
        /// <summary>
        /// The short key name
        /// </summary>
        public const string ShortKeyName = "e:";

        /// <summary>
        /// Initializes a new instance of the <see cref="EmailClause"/> class.
        /// </summary>
        /// <param name="keyWord">The key word.</param>
        public EmailClause(string keyWord) : base(keyWord)
        {
        }

        /// <summary>
        /// Filters the specified companies.
        /// </summary>
        /// <param name="companies">The companies.</param>
        /// <returns>IQueryable<Company>.</returns>
        public override IQueryable<Company> Filter(IQueryable<Company> companies)
        {
            // Checks user emails at company and facility level, plus facility emails. The
            // CompanyUsers test is repeated and adds nothing.
            return companies.Where(x => x.CompanyUsers.Any(n => n.User.Email.Contains(KeyWord)) ||
                                           x.CompanyUsers.Any(n => n.User.Email.Contains(KeyWord)) ||
                                           x.Facilities.Any(n => n.Email.Contains(KeyWord)) ||
                                           x.Facilities.Any(n => n.FacilityUsers.Any(o => o.User.Email.Contains(KeyWord))));
        }
    }
}
