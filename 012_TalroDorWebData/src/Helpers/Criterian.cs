using System.Collections.Generic;
using System.Linq;
using TalroDor.Web.Data.Models;

namespace TalroDor.Web.Data.Helpers
{
    /// <summary>
    /// Class Criterian.
    /// </summary>
    public class Criterian
    {
        /// <summary>
        /// Gets the base search clauses.
        /// </summary>
        /// <value>The base search clauses.</value>
        public IEnumerable<BaseSearchClause> BaseSearchClauses { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Criterian"/> class.
        /// </summary>
        /// <param name="baseSearchClauses">The base search clauses.</param>
        public Criterian(IEnumerable<BaseSearchClause> baseSearchClauses)
        {
            // The sequence is stored as given. Parse passes a deferred Select, so the clause
            // objects are rebuilt each time Filter enumerates it.
            BaseSearchClauses = baseSearchClauses;
        }

        /// <summary>
        /// Filters the specified companies.
        /// </summary>
        /// <param name="companies">The companies.</param>
        /// <returns>IQueryable<Company>.</returns>
        public IQueryable<Company> Filter(IQueryable<Company> companies)
        {
            // Each clause narrows the result of the previous one, so the clauses combine as AND.
            // An empty clause list returns the companies unfiltered.
            return BaseSearchClauses.Aggregate(companies, (c, x) => x.Filter(c));
        }
    }
}
