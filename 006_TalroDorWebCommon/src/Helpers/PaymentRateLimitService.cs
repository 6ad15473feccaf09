using System;
using System.Diagnostics;
using System.Runtime.Caching;



namespace TalroDor.Web.Common.Helpers
{
	public static class PaymentRateLimitService
	{
		private static readonly MemoryCache Cache = MemoryCache.Default;

		// STRICT LIMITS: Humans don't buy games this fast.
		private const int MAX_REQUESTS = 30; // Max 30 attempts
		private const int WINDOW_MINUTES = 3;   // Over 3 minutes

		// BAN RULE:
		// - 2 violations over 24 hours
		// - Ban lasts 1 day
		private const int MAX_VIOLATIONS = 2;
		private const int BAN_HOURS = 24;

		public static bool IsBanned(string ip)
		{
			return Cache.Get(GetBanKey(ip)) != null;
		}

		public static bool RegisterRequest(string ip)
		{
			string rateKey = GetRateKey(ip);

			// Track request volume
			int count = (int?)Cache.Get(rateKey) ?? 0;
			count++;

			// Window = 3 minutes
			Cache.Set(rateKey, count, DateTimeOffset.UtcNow.AddMinutes(WINDOW_MINUTES));

			if (count > MAX_REQUESTS)
			{
				// Too many checkout attempts → log a violation
				RegisterViolation(ip);
				return false; // Signal caller to block the request
			}

			return true;
		}

		private static void RegisterViolation(string ip)
		{
			string violationKey = GetViolationKey(ip);

			int violations = (int?)Cache.Get(violationKey) ?? 0;
			violations++;

			// Violations reset every 24 hours
			Cache.Set(violationKey, violations, DateTimeOffset.UtcNow.AddHours(24));

			// Logged for fail2ban
			Trace.WriteLine("Payment violation from IP: " + ip);

			// After 2 violations over 24h → ban for 1 day
			if (violations >= MAX_VIOLATIONS)
			{
				Ban(ip);
			}
		}

		private static void Ban(string ip)
		{
			Cache.Set(GetBanKey(ip), true, DateTimeOffset.UtcNow.AddHours(BAN_HOURS));

			// Logged for fail2ban
			Trace.WriteLine("PAYMENT BAN: " + ip);
		}

		private static string GetRateKey(string ip) => "PaymentRate_" + ip;
		private static string GetViolationKey(string ip) => "PaymentViolation_" + ip;
		private static string GetBanKey(string ip) => "PaymentBan_" + ip;
	}
}
