using System;
using System.Diagnostics;
using System.Runtime.Caching;


namespace TalroDor.Web.Common.Helpers
{
	public static class RateLimitServiceForGET
	{
		private static readonly MemoryCache Cache = MemoryCache.Default;

		// Increased Limit: 75 requests per minute.
		// This allows a human to rapid-fire click links (including the new external ones)
		// without triggering the ban.
		private const int MAX_REQUESTS = 75;

		// Separate higher limit for logged-in users (with cookies)
		// Logged-in users have proven trust via authentication cookies and NAT protection
		private const int MAX_REQUESTS_LOGGED_IN = 120;

		// Window: 60 seconds.
		private const int WINDOW_SECONDS = 60;

		// After 5 offenses, we ban the IP.
		private const int MAX_VIOLATIONS = 5;

		// Ban them for 2 hours. Long enough to stop a scraper, short enough for a public school IP.
		private const int BAN_MINUTES = 120;

		public static bool IsBanned(string ip)
		{
			return Cache.Get(GetBanKey(ip)) != null;
		}

		/// <summary>
		/// Registers a request and applies rate limiting.
		/// Uses higher limits for logged-in users due to cookie-authenticated access.
		/// </summary>
		/// <param name="ip">Client IP address</param>
		/// <param name="isLoggedIn">Whether user has authentication cookies (more permissive limits)</param>
		public static void RegisterRequest(string ip, bool isLoggedIn)
		{
			string rateKey = GetRateKey(ip);

			// Update request count
			int currentCount = (Cache.Get(rateKey) as int?) ?? 0;
			currentCount++;

			// Keep the sliding window open (reset the 60s timer on every request)
			Cache.Set(rateKey, currentCount, DateTimeOffset.UtcNow.AddSeconds(WINDOW_SECONDS));

			// Apply different limits based on authentication status
			int limit = isLoggedIn ? MAX_REQUESTS_LOGGED_IN : MAX_REQUESTS;

			// Check if they exceeded the speed limit
			if (currentCount > limit)
			{
				RegisterViolation(ip);
			}
		}

		private static void RegisterViolation(string ip)
		{
			string violationKey = GetViolationKey(ip);

			int violations = (Cache.Get(violationKey) as int?) ?? 0;
			violations++;

			// Violations expire after 24 hours.
			Cache.Set(violationKey, violations, DateTimeOffset.UtcNow.AddHours(24));

			if (violations >= MAX_VIOLATIONS)
			{
				BanIP(ip);
			}
			else
			{
				// Reset the request count so counting starts over.
				Cache.Remove(GetRateKey(ip));
			}
		}

		private static void BanIP(string ip)
		{
			Cache.Set(GetBanKey(ip), true, DateTimeOffset.UtcNow.AddMinutes(BAN_MINUTES));

			// if we have already banned them, we don't need
			// to keep counting requests or violations. Clear them to free up memory.
			Cache.Remove(GetRateKey(ip));
			Cache.Remove(GetViolationKey(ip));

			// force Fail2Ban to read this line
			Trace.WriteLine("BANNED IP: " + ip);
		}


		private static string GetRateKey(string ip) => "RateLimitGET_" + ip;
		private static string GetViolationKey(string ip) => "RateLimitGET_Violations_" + ip;
		private static string GetBanKey(string ip) => "RateLimitGET_Ban_" + ip;
	}
}
