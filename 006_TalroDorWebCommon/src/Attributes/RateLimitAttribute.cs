/*
 * Action filter that registers each request per caller IP, split by HTTP method, along with
 * whether the caller is authenticated. Only the POST service's ban list can block a request here,
 * with a 403.
 */
using TalroDor.Web.Common.Helpers;
using System.Web;
using System.Web.Mvc;

namespace TalroDor.Web.Common.Attributes
{
    public class RateLimitAttribute : ActionFilterAttribute
    {
        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            string ipAddress = IpHelper.GetUserIP();

            if (RateLimitServiceForPOST.IsBanned(ipAddress))
                filterContext.Result = new HttpStatusCodeResult(403, "IP banned");
            else
            {
                bool isAuthenticated = filterContext.HttpContext.User.Identity.IsAuthenticated;

                // The method comparison ignores case, and every method other than POST, such as
                // PUT or HEAD, is registered with the GET service.
                if (IsPost(filterContext.HttpContext.Request))
                    RateLimitServiceForPOST.RegisterRequest(ipAddress, isAuthenticated);
                else
                    RateLimitServiceForGET.RegisterRequest(ipAddress, isAuthenticated);

                base.OnActionExecuting(filterContext);
            }
        }

        private bool IsPost(HttpRequestBase request)
        {
            return string.Equals(request.HttpMethod, "POST", System.StringComparison.OrdinalIgnoreCase);
        }
    }
}
