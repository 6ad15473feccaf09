/*
 * Adds UrlHelper extensions: two return generated action URLs as IHtmlString so Razor writes them
 * unencoded, one of them wrapped in an anchor tag for a given protocol, and a third turns a
 * loosely written address into an absolute URI string.
 */
using System;
using System.Web;
using System.Web.Mvc;

namespace PelbeNo.Web.Common.Extensions
{
    public static class UrlExtensions
    {
        public static IHtmlString ActionRaw(this UrlHelper url, string actionName, string controllerName, object routerValues)
        {
            return new HtmlString(url.Action(actionName, controllerName, routerValues));
        }
        public static IHtmlString ActionLinkFullUrl(this UrlHelper urlHelper, string linkText, string actionName, string controllerName, object routeValues, string protocol)
        {
            string linkTarget = urlHelper.Action(actionName, controllerName, routeValues, protocol);
            return new HtmlString(string.Format(@"<a href=""{0}"">{1}</a>", linkTarget, linkText));
        }

        public static string GetUriWithHttp(this UrlHelper urlHelper, string uri)
        {
            if (String.IsNullOrEmpty(uri))
            {
                return String.Empty;
            }
            else
            {
                Uri parsedUri;
                try
                {
                    var builder = new UriBuilder(uri);
                    parsedUri = builder.Uri;
                    return parsedUri.AbsoluteUri;
                }
                catch (Exception)
                {
                    // Malformed input, such as a bad port, yields an empty string instead of an
                    // exception.
                    return String.Empty;
                }
            }
        }
    }
}
