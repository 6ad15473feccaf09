using System.Collections.Specialized;
using System.Linq;
using System.Web;

namespace PelbeNo.Web.Common.Extensions
{
    public static class NameValueCollectionExtensions
    {
        /// <summary>
        /// turns a NameValueCollection into a query string
        /// </summary>
        /// <param name="nvc">The NameValueCollection to create a query string from</param>
        /// <param name="includeLeadingQuestionMark">Specifies whether the string should start with the question mark character</param>
        /// <returns>The query string</returns>
        public static string ToQueryString(this NameValueCollection nvc, bool includeLeadingQuestionMark = true)
        {
            // An empty collection gives an empty string with no question mark, whatever
            // includeLeadingQuestionMark says.
            if (nvc.Count == 0)
            {
                return string.Empty;
            }
            // A key holding several values yields one pair, because Get joins the values with
            // commas before encoding, so a=1&a=2 becomes a=1%2c2.
            var array = (from key in nvc.AllKeys
                         select HttpUtility.UrlEncode(key) + "=" + HttpUtility.UrlEncode(nvc.Get(key))).ToArray();
            // Only the first pair gets a prefix, and pairs are joined with ampersands, for example
            // "?x=1&y=2".
            return (includeLeadingQuestionMark ? "?" : string.Empty) + string.Join("&", array);
        }
    }
}
