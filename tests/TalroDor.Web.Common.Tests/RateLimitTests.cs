/*
 * Runs the rate-limit action filters against requests from chosen addresses and reads the status
 * code each filter sets, if any. StatusOf stands in for the web pipeline: it builds a request for
 * the address and verb, makes it current while the filter runs, and returns null when the request
 * passes. Each test uses its own pair of addresses and checks that a limit or ban on one address
 * leaves the other untouched.
 */
using System.Runtime.CompilerServices;
using System.Web;
using System.Web.Mvc;
using TalroDor.Web.Common.Attributes;
using TalroDor.Web.Common.Helpers;
using Xunit;

namespace TalroDor.Web.Common.Tests
{
    public class RateLimitTests
    {
        static RateLimitTests()
        {
            // The services' caches and their trace read configuration when first used; used here,
            // before a request is current.
            _ = System.Diagnostics.Trace.UseGlobalLock;
            // RunClassConstructor forces each service's static setup to run at this point, while
            // no request is current.
            RuntimeHelpers.RunClassConstructor(typeof(PaymentRateLimitService).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(RateLimitServiceForGET).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(RateLimitServiceForPOST).TypeHandle);
        }

        private static int? StatusOf(ActionFilterAttribute filter, string address, string verb = "GET")
        {
            var httpContext = TestWorkerRequest.Context(address, verb);
            var context = new ActionExecutingContext { HttpContext = new HttpContextWrapper(httpContext) };
            // Mono's System.Web reads configuration through the current request's web site, which a
            // test has not got, so the request is the current one only while the filter runs.
            HttpContext.Current = httpContext;
            try
            {
                filter.OnActionExecuting(context);
            }
            finally
            {
                // The request is cleared in finally so that a throwing filter cannot leave it
                // current for the next call.
                HttpContext.Current = null;
            }

            // Null means the filter set no status-code result, so the request would continue.
            return (context.Result as HttpStatusCodeResult)?.StatusCode;
        }

        [Fact]
        public void PaymentAttemptsPastTheLimitAreRefusedForThatAddressOnly()
        {
            var filter = new PaymentRateLimitAttribute();
            // Thirty payment attempts from one address all pass, and the 31st gets 429 Too Many
            // Requests.
            for (int i = 0; i < 30; i++)
            {
                Assert.Null(StatusOf(filter, "127.0.0.11"));
            }

            Assert.Equal(429, StatusOf(filter, "127.0.0.11"));
            Assert.Null(StatusOf(filter, "127.0.0.12"));

            // The second violation bans the address.
            Assert.Equal(429, StatusOf(filter, "127.0.0.11"));
            Assert.Equal(403, StatusOf(filter, "127.0.0.11"));
            Assert.Null(StatusOf(filter, "127.0.0.12"));
        }

        [Fact]
        public void RepeatedGetFloodsBanTheAddressOnly()
        {
            var filter = new RateLimitAttribute();
            // Five rounds of 76 GET requests each, 380 in all, pass without a status. The next
            // request is refused with 403 Forbidden.
            for (int violation = 0; violation < 5; violation++)
            {
                for (int i = 0; i <= 75; i++)
                {
                    Assert.Null(StatusOf(filter, "127.0.0.21"));
                }
            }

            Assert.Equal(403, StatusOf(filter, "127.0.0.21"));
            Assert.Null(StatusOf(filter, "127.0.0.22"));
        }

        [Fact]
        public void PostFloodBansTheAddress()
        {
            var filter = new RateLimitAttribute();
            // Three rounds of 21 POST requests each, 63 in all, pass. The next request is refused
            // with 403.
            for (int violation = 0; violation < 3; violation++)
            {
                for (int i = 0; i <= 20; i++)
                {
                    Assert.Null(StatusOf(filter, "127.0.0.31", "POST"));
                }
            }

            Assert.Equal(403, StatusOf(filter, "127.0.0.31", "POST"));
            Assert.Null(StatusOf(filter, "127.0.0.32", "POST"));
        }
    }
}
