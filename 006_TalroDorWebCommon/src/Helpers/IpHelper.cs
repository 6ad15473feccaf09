using System.Web;

namespace TalroDor.Web.Common.Helpers
{
	public static class IpHelper
	{
		public static string GetUserIP()
		{
			var request = HttpContext.Current.Request;

			// 1. Check for Cloudflare (Highest priority for DDoS/Enterprise setups)
			string cfIp = request.Headers["CF-Connecting-IP"];
			if (!string.IsNullOrEmpty(cfIp))
			{
				return cfIp;
			}

			// 2. Check for standard Proxy forwarding (If they use a non-Cloudflare load balancer)
			string forwarded = request.Headers["X-Forwarded-For"];
			if (!string.IsNullOrEmpty(forwarded))
			{
				// X-Forwarded-For can be a comma-separated list of IPs.
				// The original client IP is ALWAYS the first one in the list.
				return forwarded.Split(',')[0];
			}

			// 3. Fallback to the direct connection IP (Local testing or bare metal)
			return request.UserHostAddress;
		}
	}
}
