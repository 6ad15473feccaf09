/*
 * Builds an HttpContext whose request reports a chosen client address and HTTP verb, so filters
 * that read them can run without a web server. The user is a principal with an empty name and no
 * roles, which GenericIdentity treats as unauthenticated.
 */
using System.IO;
using System.Security.Principal;
using System.Web;
using System.Web.Hosting;

namespace TalroDor.Web.Common.Tests
{
    /// <summary>
    /// A request from one address, as the site's host hands it to the filters.
    /// </summary>
    internal class TestWorkerRequest : SimpleWorkerRequest
    {
        private readonly string _address;
        private readonly string _verb;

        /// <summary>
        /// The base request maps the virtual root "/" to the temp folder and writes its output to a
        /// StringWriter that is never read.
        /// </summary>
        public TestWorkerRequest(string address, string verb)
            : base("/", Path.GetTempPath(), "page", "", new StringWriter())
        {
            _address = address;
            _verb = verb;
        }

        public override string GetRemoteAddress() => _address;
        public override string GetHttpVerbName() => _verb;

        public static HttpContext Context(string address, string verb = "GET")
        {
            return new HttpContext(new TestWorkerRequest(address, verb))
            {
                User = new GenericPrincipal(new GenericIdentity(""), new string[0])
            };
        }
    }
}
