/*
 * Suggests a corrected email address when its domain is a near miss of a known mail domain.
 * SuggestEmail splits the address, returns null when the second-level and top-level parts are both
 * known, and otherwise asks FindClosestMatch for the nearest domain within the allowed Sift4
 * distance. A suggestion is returned only when that domain differs from the typed one; exact
 * matches, far misses and addresses without exactly one '@' all give null.
 */
using System.Collections.Generic;
using System.Linq;

namespace PelbeNo.Common.Helpers
{
    public class EmailFixer
    {
        private readonly List<string> _domains = new List<string>() { "gmail.com", "google.com", "googlemail.com",
            "yahoo.com", "yahoomail.com", "ymail.com", "msn.com", "bellsouth.net", "telus.net", "comcast.net",
            "optusnet.com.au", "earthlink.net", "qq.com", "sky.com", "icloud.com", "mac.com", "sympatico.ca",
            "att.net", "xtra.co.nz", "web.de", "cox.net", "aim.com", "rogers.com", "verizon.net", "rocketmail.com",
            "optonline.net", "sbcglobal.net", "aol.com", "me.com", "btinternet.com", "charter.net", "shaw.ca",
            "hotmail.com", "live.com", "msn.com", "outlook.com", "wi.rr.com", "solrotra.k12.wi.us", "madison.k12.wi.us" };
        private readonly List<string> _secondLevelDomains = new List<string>() { "yahoo", "hotmail", "gmail", "live", "outlook" };
        private readonly List<string> _topLevelDomains = new List<string>() { "com", "com.au", "com.tw", "ca", "co.nz", "co.uk",
            "de", "fr", "it", "ru", "net", "org", "edu", "gov", "jp", "nl", "kr", "se", "eu", "ie", "co.il", "us", "at",
            "be", "dk", "hk", "es", "gr", "ch", "no", "cz", "in", "net", "net.au", "info", "biz", "mil", "co.jp", "sg", "hu", "uk" };

        private int _maxStringDistance;

        public EmailFixer(int maxStringDistance = 2) : this(null, null, null, maxStringDistance)
        {
        }

        /// <summary>
        /// Field initializers run before this body, so a null list keeps the built-in default;
        /// maxStringDistance is the largest distance still accepted as a typo.
        /// </summary>
        public EmailFixer(List<string> domains, List<string> secondLevelDomains, List<string> topLevelDomains, int maxStringDistance = 2)
        {
            _domains = domains ?? _domains;
            _secondLevelDomains = secondLevelDomains ?? _secondLevelDomains;
            _topLevelDomains = topLevelDomains ?? _topLevelDomains;
            _maxStringDistance = maxStringDistance;
        }

        public string SuggestEmail(string email)
        {
            EmailParts parts = SplitEmail(email);

            if (_secondLevelDomains.Any() && _topLevelDomains.Any() && _secondLevelDomains.IndexOf(parts.SecondLevelDomain) != -1 && _topLevelDomains.IndexOf(parts.TopLevelDomain) != -1)
            {
                return null;
            }

            var closestDomain = FindClosestMatch(parts.Domain, _domains, _maxStringDistance);
            if (closestDomain != null)
            {
                if (closestDomain == parts.Domain)
                {
                    return null;
                }
                else
                {
                    return parts.WithDomain(closestDomain);
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the input at once on an exact match; otherwise keeps the first domain with the
        /// strictly smallest distance, so ties go to the earlier list entry, and rejects it if that
        /// distance exceeds maxDistance. Null or empty input or an empty list gives null.
        /// </summary>
        private string FindClosestMatch(string domain, List<string> domains, int maxDistance)
        {
            int currentBest = int.MaxValue;
            string currentBestDomain = null;
            if (string.IsNullOrEmpty(domain) || domains == null || !domains.Any())
            {
                return null;
            }

            foreach (var d in domains)
            {
                if (domain == d)
                {
                    return domain;
                }

                // maxDistance is passed along to Sift4StringDistance as well as used for the final
                // cut-off.
                var distance = Sift4StringDistance.SimplestDistance(domain, d, maxDistance);

                if (distance < currentBest)
                {
                    currentBest = distance;
                    currentBestDomain = d;
                }
            }

            if (currentBest <= maxDistance && currentBestDomain != null)
            {
                return currentBestDomain;
            }

            return null;
        }

        private EmailParts SplitEmail(string email)
        {
            // Trim whitespace and convert to lowercase
            email = email.Trim().ToLower().Replace(" ", "");
            string tld = null;
            string sld = null;
            string domain = null;

            // Split at the @ symbol
            var emailParts = email.Split('@');

            // Should only be left with two parts, local part and domain name. Otherwise the domain parts stay null.
            if (emailParts.Length == 2)
            {
                // Split domain on dots
                domain = emailParts[1];
                var domainParts = domain.Split('.');

                // If there isn't enough parts then just set the topLevelDomain
                if (domainParts.Length == 1)
                {
                    tld = domainParts[0];
                }

                // Second level domain will be the first part,
                // top level domain will be the remaining parts joined by dots
                // i.e. for the domain "mail.gmail.co.nz"
                //  sld = "mail"
                //  tld = "gmail.co.nz"
                if (domainParts.Length >= 2)
                {
                    sld = domainParts[0];
                    // Each later part is appended with a trailing dot, which the Substring then
                    // drops, so "gmail.co.nz" gives sld "gmail" and tld "co.nz".
                    for (int i = 1; i < domainParts.Length; i++)
                    {
                        tld += domainParts[i] + ".";
                    }
                    tld = tld.Substring(0, tld.Length - 1);
                }
            }

            return new EmailParts(tld, sld, domain, email);
        }

        /// <summary>
        /// Holds the split pieces; Address is the normalized address, not the caller's original
        /// text.
        /// </summary>
        private struct EmailParts
        {
            public string TopLevelDomain;
            public string SecondLevelDomain;
            public string Domain;
            public string Address;

            public EmailParts(string topLevelDomain, string secondLevelDomain, string domain, string address)
            {
                TopLevelDomain = topLevelDomain;
                SecondLevelDomain = secondLevelDomain;
                Domain = domain;
                Address = address;
            }

            public string WithDomain(string domain)
            {
                return Address.Replace(Domain, domain);
            }
        }
    }
}
