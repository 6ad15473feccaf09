/*
 * Checks that RequireHttpsByConfig sends a plain HTTP GET to HTTPS only when the EnableSSL
 * appSetting is true. An application domain reads its settings from the configuration file it was
 * started with. So each case writes a temporary file, starts a new domain on it, and runs the
 * filter inside that domain through a Site proxy.
 */
using System;
using System.IO;
using System.Web;
using System.Web.Mvc;
using TalroDor.Web.Common.Attributes;
using Xunit;

namespace TalroDor.Web.Common.Tests
{
    public class RequireHttpsByConfigTests
    {
        /// <summary>
        /// This request is never secure and is always a GET for one fixed http URL. The expected
        /// redirect keeps the host and path and changes only the scheme.
        /// </summary>
        private class PlainGetRequest : HttpRequestBase
        {
            public override bool IsSecureConnection => false;
            public override string HttpMethod => "GET";
            public override Uri Url => new Uri("http://127.0.0.1/checkout");
            public override string RawUrl => "/checkout";
        }

        private class PlainGetContext : HttpContextBase
        {
            public override HttpRequestBase Request { get; } = new PlainGetRequest();
        }

        /// <summary>
        /// Runs the filter in an application domain of its own whose configuration file holds the
        /// given appSettings, as a site's web.config does.
        /// </summary>
        public class Site : MarshalByRefObject
        {
            public string RedirectOfPlainGet()
            {
                var context = new AuthorizationContext { HttpContext = new PlainGetContext() };
                new RequireHttpsByConfig().OnAuthorization(context);
                // Null when the filter sets no result, or sets one that is not a redirect.
                return (context.Result as RedirectResult)?.Url;
            }
        }

        private static string RedirectWith(string appSettings)
        {
            var configFile = Path.GetTempFileName();
            File.WriteAllText(configFile, "<configuration><appSettings>" + appSettings + "</appSettings></configuration>");
            var domain = AppDomain.CreateDomain("site", null, new AppDomainSetup
            {
                ApplicationBase = AppDomain.CurrentDomain.BaseDirectory,
                ConfigurationFile = configFile
            });
            try
            {
                var site = (Site)domain.CreateInstanceAndUnwrap(typeof(Site).Assembly.FullName, typeof(Site).FullName);
                return site.RedirectOfPlainGet();
            }
            finally
            {
                // The domain is unloaded before its configuration file is deleted, and both steps
                // run even when the call across domains throws.
                AppDomain.Unload(domain);
                File.Delete(configFile);
            }
        }

        [Fact]
        public void PlainHttpIsRedirectedOnlyWhenTheSettingIsTrue()
        {
            Assert.Equal("https://127.0.0.1/checkout", RedirectWith("<add key=\"EnableSSL\" value=\"True\" />"));
            // Both a lower-case false and a missing key leave the request alone. The first case
            // shows that "True" with a capital still counts as true.
            Assert.Null(RedirectWith("<add key=\"EnableSSL\" value=\"false\" />"));
            Assert.Null(RedirectWith(""));
        }
    }
}
