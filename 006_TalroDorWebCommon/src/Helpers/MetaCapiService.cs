/*
 * Reports a completed purchase to Meta's Conversions API as a single server-side Purchase event
 * and returns whether the post succeeded. The order's items, total, IP address, user agent and
 * click id are mapped into the Graph API payload. The email goes through
 * HashExtension.HashEmailForTracking. The JSON is serialized with invariant culture and without
 * null fields, and is posted through one static HttpClient.
 */
using TalroDor.Web.Common.Extensions;

using Newtonsoft.Json;

using System;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace TalroDor.Web.Common.Helpers
{
	public class MetaCapiService : IMetaCapiService
	{
		private static readonly HttpClient HttpClient = new();

		private const string MetaApiBaseUrl = "https://graph.facebook.com/v19.0";

		public async Task<bool> SendPurchaseEventAsync(bool isEnabled, string pixelId, string accessToken, string checkoutUrl, string customerEmail, string currency, IMetaPurchaseEvent data)
		{
			// When tracking is disabled, or the pixel id or token is missing, no request is made
			// and the method returns false.
			if (!isEnabled || string.IsNullOrEmpty(pixelId) || string.IsNullOrEmpty(accessToken))
			{
				return false;
			}

			var item = data.Items.Select(i => new
			{
				id = i.Id,
				quantity = i.Quantity,
				item_price = i.ItemPrice
			}).ToArray();

			var payload = new
			{
				data = new[]
				{
					new
					{
						// event_time is the moment of sending, in Unix seconds, not the time the
						// order was placed.
						event_name = "Purchase",
						event_time = DateTimeOffset.UtcNow.ToUnixTimeSeconds(),
						event_id = data.OrderGuid,
						action_source = "website",
						event_source_url = checkoutUrl,
						user_data = new
						{
							em = new[] { HashExtension.HashEmailForTracking(customerEmail) },
							client_ip_address = data.IpAddress,
							client_user_agent = data.UserAgent,
							fbc = data.FacebookClickId
						},
						custom_data = new
						{
							value = data.Total,
							currency = string.IsNullOrEmpty(currency) ? "USD" : currency,
							contents = item
						}
					}
				}
			};

			string url = $"{MetaApiBaseUrl}/{pixelId}/events?access_token={accessToken}";
			string json = JsonConvert.SerializeObject(payload, new JsonSerializerSettings
			{
				NullValueHandling = NullValueHandling.Ignore,
				Culture = CultureInfo.InvariantCulture
			});

			// Any exception thrown while posting becomes false instead of reaching the caller.
			try
			{
				var content = new StringContent(json, Encoding.UTF8, "application/json");
				var response = await HttpClient.PostAsync(url, content);

				return response.IsSuccessStatusCode;
			}
			catch (Exception)
			{
				return false;
			}
		}
	}
}
