using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace TalroDor.Web.Common.Extensions
{
    public static class HashExtension
    {
        /// <summary>
        /// The SHA-256 of the trimmed, lower-cased address as lower-case hex, the form the purchase
        /// trackers match customers by; null for a missing address.
        /// </summary>
        public static string HashEmailForTracking(string email)
        {
            if (string.IsNullOrWhiteSpace(email))
            {
                return null;
            }

            using (var sha256 = SHA256.Create())
            {
                var hash = sha256.ComputeHash(Encoding.UTF8.GetBytes(email.Trim().ToLowerInvariant()));
                return string.Concat(hash.Select(x => x.ToString("x2")));
            }
        }
    }
}
