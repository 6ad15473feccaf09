using System;
using System.Linq;
using TalroDor.Web.Data.Models;

namespace TalroDor.Web.Data.Helpers
{
    /// <summary>
    /// Class BaseSearchClause.
    /// </summary>
    public abstract class BaseSearchClause
    {
        /// <summary>
        /// Gets the key word.
        /// </summary>
        /// <value>The key word.</value>
        public string KeyWord { get; private set; }

        /// <summary>
        /// Return a filtered set of companies.
        /// </summary>
        /// <param name="companies">The companies.</param>
        /// <returns>IQueryable<Company>.</returns>
        public abstract IQueryable<Company> Filter(IQueryable<Company> companies);

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseSearchClause"/> class.
        /// </summary>
        /// <param name="keyWord">The key word.</param>
        protected BaseSearchClause(string keyWord)
        {
            // All double quotes are stripped. The splitter keeps them so that quoted phrases
            // survive splitting, and they must be removed here before matching.
            KeyWord = keyWord.Replace("\"", string.Empty);
            // Only the first colon counts as the prefix separator. With "e:a:b" the keyword
            // becomes "a:b".
            var index = KeyWord.IndexOf(":", StringComparison.Ordinal);
            // A colon at position 0 is not treated as a prefix, so ":x" keeps its colon. This also
            // applies to an AnyClause, so "foo:bar" searches for "bar".
            if (index > 0)
            {
                KeyWord = KeyWord.Substring(index + 1, KeyWord.Length - (index + 1));
            }
        }
    }
}
