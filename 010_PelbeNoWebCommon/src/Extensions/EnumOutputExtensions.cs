using System;
using System.Web;
using PelbeNo.Common.Extensions;

namespace PelbeNo.Web.Common.Extensions
{
    public static class EnumOutputExtensions
    {
        /// <summary>
        /// The value's display name, or its member name where it has none, HTML-encoded for a view.
        /// </summary>
        public static IHtmlString OutputDisplayName(this Enum value)
        {
            return new HtmlString(HttpUtility.HtmlEncode(value.ToDisplayName(value.ToString())));
        }
    }
}
