using System;
using System.Web.Mvc;

namespace TalroDor.Web.Common.Attributes
{
    /// <summary>
    /// The purpose of this is to never allow HTTPS, this is a forced exit
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public class ExitHttpsIfNotRequiredAttribute : FilterAttribute, IAuthorizationFilter
    {
        public void OnAuthorization(AuthorizationContext filterContext)
        {
            // not HTTPS? nothing to do!
            if (!filterContext.HttpContext.Request.IsSecureConnection)
                return;

            // Do not redirect to HTTP if RequireHttpsAttribute is specified.
            if (filterContext.ActionDescriptor.ControllerDescriptor.GetCustomAttributes(typeof(RequireHttpsAttribute), true).Length > 0)
            {
                return;
            }
            if (filterContext.ActionDescriptor.GetCustomAttributes(typeof(RequireHttpsAttribute), true).Length > 0)
            {
                return;
            }

            // Do not redirect to HTTP if RetainHttpsAttribute is specified.
            if (filterContext.ActionDescriptor.ControllerDescriptor.GetCustomAttributes(typeof(RetainHttpsAttribute), true).Length > 0)
            {
                return;
            }
            if (filterContext.ActionDescriptor.GetCustomAttributes(typeof(RetainHttpsAttribute), true).Length > 0)
            {
                return;
            }

            // not a GET request, we can't redirect away from HTTPS so exit, no biggie
            if (!string.Equals(filterContext.HttpContext.Request.HttpMethod, "GET", StringComparison.OrdinalIgnoreCase))
                return;

            // child request, nothing to redirect
            if (filterContext.IsChildAction)
                return;

            // Ajax requests are left on HTTPS, a redirect would lose the Ajax call
            if (filterContext.HttpContext.Request.IsAjaxRequest())
                return;

            string url = "http://" + filterContext.HttpContext.Request.Url.Host + filterContext.HttpContext.Request.RawUrl;
            filterContext.Result = new RedirectResult(url);
        }
    }
}
