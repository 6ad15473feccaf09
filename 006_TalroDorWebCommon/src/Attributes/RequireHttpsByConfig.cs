/*
 * Applies the standard RequireHttps behaviour only when the EnableSSL app setting exists and reads
 * "true" in any letter case. A missing key or any other value lets the request through unchanged.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Web.Mvc;

namespace TalroDor.Web.Common.Attributes
{
    public class RequireHttpsByConfig : RequireHttpsAttribute
    {
        public override void OnAuthorization(AuthorizationContext filterContext)
        {
            var enableSsl = true;

            if (ConfigurationManager.AppSettings.AllKeys.All(x => x != "EnableSSL"))
                enableSsl = false;
            else if (ConfigurationManager.AppSettings["EnableSSL"].ToLower() != "true")
                enableSsl = false;

            if (enableSsl == false)
                return;

            base.OnAuthorization(filterContext);
        }
    }
}
