using System.Linq;
using TalroDor.Web.Data.Models;

namespace TalroDor.Web.Data.Helpers
{
    /// <summary>
    /// Class PhoneClause.
    /// </summary>
    public class PhoneClause : BaseSearchClause
    {
        /// <summary>
        /// The key name
        /// </summary>
        public const string KeyName = "phone:";
        /// <summary>
        /// The short key name
        /// </summary>
        public const string ShortKeyName = "p:";

        /// <summary>
        /// Initializes a new instance of the <see cref="PhoneClause"/> class.
        /// </summary>
        /// <param name="keyWord">The key word.</param>
        public PhoneClause(string keyWord) : base(keyWord)
        {
        }

        /// <summary>
        /// Return a filtered set of companies.
        /// </summary>
        /// <param name="companies">The companies.</param>
        /// <returns>IQueryable<Company>.</returns>
        public override IQueryable<Company> Filter(IQueryable<Company> companies)
        {
            // Only facility phones are searched; user phone numbers are not part of this clause.
            return companies.Where(x => x.Facilities.Any(n => n.Phone.Contains(KeyWord)));
        }
    }
}
