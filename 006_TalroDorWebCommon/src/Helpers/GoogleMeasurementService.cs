/*
 * Sends a finished order to the Google Analytics Measurement Protocol as one purchase event, and
 * parses the GA cookies that supply its client and session ids. SendPurchaseEventAsync maps the
 * order's items and totals into the protocol's JSON shape. It serializes that JSON with invariant
 * culture and drops null fields, then posts it through one static HttpClient shared by every
 * instance. It reports true only for a success status code.
 */
using TalroDor.Web.Common.Extensions;

using Newtonsoft.Json;

using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;


namespace TalroDor.Web.Common.Helpers
{
	public class GoogleMeasurementService : IGoogleMeasurementService
	{
		private static readonly HttpClient HttpClient = new();
		public const string BarracksMasterMeasurementId = "G-XXXXXXXXXX";

		private const string GoogleApiUrl = "https://www.google-analytics.com/mp/collect";

		public async Task<bool> SendPurchaseEventAsync(bool isEnabled, string measurementTagId, string apiSecret, string checkoutUrl, string customerEmail, int? customerId, string currency, IGooglePurchaseEvent data)
		{
			if (!isEnabled || string.IsNullOrEmpty(measurementTagId) || string.IsNullOrEmpty(apiSecret))
			{
				return false;
			}

			var item = data.Items.Select(i => new
			{
				item_id = i.Id,
				item_name = i.Name,
				price = (double)i.ItemPrice,
				quantity = i.Quantity
			}).ToArray();

			// Because nulls are ignored when serializing, user_id is left out when customerId is
			// null. A null or empty currency falls back to USD.
			var payload = new
			{
				client_id = data.GoogleClientId,
				user_id = customerId?.ToString(),
				user_data = new {
					sha256_email_address = new[] { HashExtension.HashEmailForTracking(customerEmail) }
				},
				events = new[]
				{
					new
					{
						name = "purchase",
						@params = new
						{
							transaction_id = data.OrderGuid,
							value = data.Total,
							currency = string.IsNullOrEmpty(currency) ? "USD" : currency,
							session_id = data.GoogleSessionId,
							page_location = checkoutUrl,
							ip_override = data.IpAddress,
							user_agent = data.UserAgent,
							items = item
						}
					}
				}
			};

			string url = $"{GoogleApiUrl}?measurement_id={measurementTagId}&api_secret={apiSecret}";
			string json = JsonConvert.SerializeObject(payload, new JsonSerializerSettings()
			{
				NullValueHandling = NullValueHandling.Ignore,
				Culture = CultureInfo.InvariantCulture
			});

			// Inside this block, a thrown network error and a non-success status both come back as
			// false, so the caller sees no exception.
			try
			{
				var content = new StringContent(json, Encoding.UTF8, "application/json");
				var response = await HttpClient.PostAsync(url, content);

				return response.IsSuccessStatusCode;
			}
			catch
			{
				return false;
			}
		}

		public string ParseGoogleClientId(string cookieValue)
		{
			if (string.IsNullOrEmpty(cookieValue)) return null;

			// Format: GA1.2.{id}.{timestamp}
			var parts = cookieValue.Split('.');
			if (parts.Length < 4) return cookieValue;

			return $"{parts[2]}.{parts[3]}";
		}

		public string ParseGoogleSessionId(string cookieValue)
		{
			if (string.IsNullOrEmpty(cookieValue)) return null;

			// Check for the _ga_XXX format first
			if (cookieValue.Contains("$") && cookieValue.Contains(".s"))
			{
				// Parse between .s and $
				int start = cookieValue.IndexOf(".s") + 2;
				int end = cookieValue.IndexOf("$", start);

				if (end > start)
				{
					return cookieValue.Substring(start, end - start);
				}
			}

			// Fallback for standard GA v2 format: GS1.1.<measurementid>.<sessionid>.<sessionnum>...
			var parts = cookieValue.Split('.');
			if (parts.Length < 3) 
				return null;

			return parts[2];
		}
	}
}
