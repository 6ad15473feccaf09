using System;
using System.Diagnostics;
using System.Runtime.Caching;

namespace TalroDor.Web.Common.Helpers
{
	/// <summary>
	/// The stricter counterpart of RateLimitServiceForGET for form posts. RateLimitAttribute asks only
	/// this service whether an address is banned, so a ban from either service counts here.
	/// </summary>
	public static class RateLimitServiceForPOST
	{
		private static readonly MemoryCache Cache = MemoryCache.Default;

		// 20 posts a minute, 40 for logged-in users; 3 offenses in a day ban the address for 2 hours.
		private const int MAX_REQUESTS = 20;
		private const int MAX_REQUESTS_LOGGED_IN = 40;
		private const int WINDOW_SECONDS = 60;
		private const int MAX_VIOLATIONS = 3;
		private const int BAN_MINUTES = 120;

		public static bool IsBanned(string ip)
		{
			return Cache.Get(GetBanKey(ip)) != null || RateLimitServiceForGET.IsBanned(ip);
		}

		public static void RegisterRequest(string ip, bool isLoggedIn)
		{
			string rateKey = GetRateKey(ip);
			int count = ((Cache.Get(rateKey) as int?) ?? 0) + 1;
			Cache.Set(rateKey, count, DateTimeOffset.UtcNow.AddSeconds(WINDOW_SECONDS));

			if (count <= (isLoggedIn ? MAX_REQUESTS_LOGGED_IN : MAX_REQUESTS))
			{
				return;
			}

			string violationKey = GetViolationKey(ip);
			int violations = ((Cache.Get(violationKey) as int?) ?? 0) + 1;
			Cache.Set(violationKey, violations, DateTimeOffset.UtcNow.AddHours(24));
			Cache.Remove(rateKey);

			if (violations >= MAX_VIOLATIONS)
			{
				Cache.Set(GetBanKey(ip), true, DateTimeOffset.UtcNow.AddMinutes(BAN_MINUTES));
				Cache.Remove(violationKey);
				Trace.WriteLine("BANNED IP: " + ip);
			}
		}

		private static string GetRateKey(string ip) => "RateLimitPOST_" + ip;
		private static string GetViolationKey(string ip) => "RateLimitPOST_Violations_" + ip;
		private static string GetBanKey(string ip) => "RateLimitPOST_Ban_" + ip;
	}
}
