/*
 * Gate for payment actions, keyed on the caller's IP. A banned IP gets 403, an IP whose request
 * PaymentRateLimitService refuses to register gets 429, and otherwise the action runs.
 */
using TalroDor.Web.Common.Helpers;
using System.Web.Mvc;

namespace TalroDor.Web.Common.Attributes
{
    public class PaymentRateLimitAttribute : ActionFilterAttribute
    {
        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            string ipAddress = IpHelper.GetUserIP();

            // Because the ban is checked first, attempts from a banned IP are never registered.
            if (PaymentRateLimitService.IsBanned(ipAddress))
                filterContext.Result = new HttpStatusCodeResult(403, "Payment access blocked");
            else if (!PaymentRateLimitService.RegisterRequest(ipAddress))
                filterContext.Result = new HttpStatusCodeResult(429, "Too many payment attempts");
            else
                base.OnActionExecuting(filterContext);
        }
    }
}
