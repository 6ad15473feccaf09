/*
 * Builds an HTTP Basic Authorization value by joining the user name and password with a colon,
 * then UTF-8 and Base64 encoding the result.
 */
using System;
using System.Net.Http.Headers;
using System.Text;

namespace TalroDor.Web.Common.Http
{
	public class BasicAuthenticationHeaderValue : AuthenticationHeaderValue
	{
		public BasicAuthenticationHeaderValue(string userName, string password) : base("Basic", EncodeCredential(userName, password))
		{ }

		private static string EncodeCredential(string userName, string password)
		{
			Encoding encoding = Encoding.UTF8;
			string credentials = $"{userName}:{password}";

			// For example, user a with password b encodes "a:b" as YTpi.
			return Convert.ToBase64String(encoding.GetBytes(credentials));
		}
	}
}
