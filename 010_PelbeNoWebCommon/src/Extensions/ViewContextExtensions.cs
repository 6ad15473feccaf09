/*
 * Lets a view emit raw HTML only on requests whose route values match a given controller, or a
 * given controller and action. Both methods read the current route data and compare names
 * case-insensitively under the current culture. On a match they return the output as IHtmlString,
 * so Razor renders it unencoded. Otherwise they return null, which Razor writes as nothing.
 */
using System;
using System.Web;
using System.Web.Mvc;

namespace PelbeNo.Web.Common.Extensions
{
    public static class ViewContextExtensions
    {
        /// <summary>
        /// If the current controller is the specified controller, the html in output is inserted into the view
        /// </summary>
        /// <param name="context"></param>
        /// <param name="controller"></param>
        /// <param name="output"></param>
        /// <returns></returns>
        public static IHtmlString OutputOnControllerMatch(this ViewContext context, string controller, string output)
        {
            // Without route data or a controller key, nothing matches.
            if (context.RouteData != null && context.RouteData.Values.ContainsKey("controller"))
            {
                // A non-string route value becomes null here and counts as no match.
                string currentController = context.RouteData.Values["controller"] as string;
                if (currentController != null && currentController.Equals(controller, StringComparison.CurrentCultureIgnoreCase))
                {
                    return new HtmlString(output);
                }
            }
            return null;
        }

        public static IHtmlString OutputOnControllerActionMatch(this ViewContext context, string controller, string action, string output)
        {
            // Both keys are required; for controller "Home" and action "Index", a Home/About
            // request returns null.
            if (context.RouteData != null && context.RouteData.Values.ContainsKey("controller") && context.RouteData.Values.ContainsKey("action"))
            {
                string currentController = context.RouteData.Values["controller"] as string;
                string currentAction = context.RouteData.Values["action"] as string;
                if (currentController != null && currentController.Equals(controller, StringComparison.CurrentCultureIgnoreCase) &&
                    currentAction != null && currentAction.Equals(action, StringComparison.CurrentCultureIgnoreCase))
                {
                    return new HtmlString(output);
                }
            }
            return null;
        }
    }
}
