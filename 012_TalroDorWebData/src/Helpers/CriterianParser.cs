using System.Collections.Generic;
using System.Linq;

namespace TalroDor.Web.Data.Helpers
{
    /// <summary>
    /// Class CriterianParser.
    /// </summary>
    public static class CriterianParser
    {
        /// <summary>
        /// Parses the specified search query.
        /// </summary>
        /// <param name="searchQuery">The search query.</param>
        /// <returns>System.Collections.Generic.IEnumerable<Criterian>.</returns>
        public static IEnumerable<Criterian> Parse(string searchQuery)
        {
            // The top level splits on '|' and on spaces, giving OR groups; each group is then
            // split on '+' into AND clauses. The result is deferred, so nothing is parsed until it
            // is enumerated. A bare space also acts as OR: "a b" yields two criteria.
            return SpecialSplitOr(searchQuery).Select(GetCriterian);
        }

        /// <summary>
        /// Specials the split or.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>System.Collections.Generic.IEnumerable<_string_>.</returns>
        public static IEnumerable<string> SpecialSplitOr(string value)
        {
            // Spaces split here only outside quotes, so "\"acme corp\"" stays one term.
            return new SpecialSplitter(value, '|', true).Split();
        }

        /// <summary>
        /// Sepcials the split and.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>System.Collections.Generic.IEnumerable<_string_>.</returns>
        public static IEnumerable<string> SepcialSplitAnd(string value)
        {
            // Spaces are dropped rather than split on here. They cannot appear at this level
            // anyway, because the OR split already broke on them.
            return new SpecialSplitter(value, '+', false).Split();
        }

        /// <summary>
        /// Gets the base search clause.
        /// </summary>
        /// <param name="keyWord">The key word.</param>
        /// <returns>BaseSearchClause.</returns>
        private static BaseSearchClause GetBaseSearchClause(string keyWord)
        {
            // The prefix test is case-sensitive and ordinal-culture dependent (StartsWith uses the
            // current culture). "Email:" falls through to AnyClause, whose colon stripping then
            // still searches every field. A leading quote, as in "\"e:x\"", also defeats the
            // prefix match.
            if (keyWord.StartsWith(EmailClause.KeyName) || keyWord.StartsWith(EmailClause.ShortKeyName))
            {
                return new EmailClause(keyWord);
            }
            if (keyWord.StartsWith(NameClause.KeyName) || keyWord.StartsWith(NameClause.ShortKeyName))
            {
                return new NameClause(keyWord);
            }
            if (keyWord.StartsWith(PhoneClause.KeyName) || keyWord.StartsWith(PhoneClause.ShortKeyName))
            {
                return new PhoneClause(keyWord);
            }

            // Text with no recognised prefix searches all fields.
            return new AnyClause(keyWord);
        }

        /// <summary>
        /// Gets the critirian.
        /// </summary>
        /// <param name="clauseQuery">The clause query.</param>
        /// <returns>Criterian.</returns>
        private static Criterian GetCriterian(string clauseQuery)
        {
            return new Criterian(SepcialSplitAnd(clauseQuery).Select(GetBaseSearchClause));
        }
    }
}
