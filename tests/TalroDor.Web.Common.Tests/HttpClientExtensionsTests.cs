/*
 * Checks that SetBasicAuthentication gives the client a Basic Authorization header whose parameter
 * is the Base64 of the UTF-8 bytes of user:password.
 */
using System;
using System.Net.Http;
using System.Text;
using TalroDor.Web.Common.Http;
using Xunit;

namespace TalroDor.Web.Common.Tests
{
    public class HttpClientExtensionsTests
    {
        [Fact]
        public void BasicAuthenticationHeaderCarriesEncodedCredentials()
        {
            using (var client = new HttpClient())
            {
                // The password contains a colon and a non-ASCII letter. Both survive, so the value
                // is joined as it stands and encoded as UTF-8.
                client.SetBasicAuthentication("venue", "pä:ss");

                var header = client.DefaultRequestHeaders.Authorization;
                Assert.Equal("Basic", header.Scheme);
                Assert.Equal("venue:pä:ss", Encoding.UTF8.GetString(Convert.FromBase64String(header.Parameter)));
            }
        }
    }
}
