/*
 * Sets Basic credentials as the client's default Authorization header, so every later request from
 * that HttpClient carries them.
 */
using System.Net.Http;

namespace TalroDor.Web.Common.Http
{
	public static class HttpClientExtensions
	{
		public static void SetBasicAuthentication(this HttpClient client, string username, string password)
		{
			client.DefaultRequestHeaders.Authorization = new BasicAuthenticationHeaderValue(username, password);
		}
	}
}
