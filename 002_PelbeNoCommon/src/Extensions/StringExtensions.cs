/*
 * String helpers for path endings, formatting, null and empty tests, lenient number parsing and
 * version strings. ToVersionWithModifier splits on dots and reads up to three parts through
 * GetIndexValueAsIntOrZero and IntParseOrDefaultToZero. A single letter is read as its character
 * code, so "1.2.a" becomes version 1.2.97, which VersionExtensions.ToStringWithModifier turns back
 * into "1.2.a".
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace PelbeNo.Common.Extensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// These are the positions of the parts in the dot-split version string.
        /// </summary>
        private const int VersionBuildIndex = 2;
        private const int VersionMajorIndex = 0;
        private const int VersionMinorIndex = 1;

        public static string AddSlashToEndIfMissing(this string baseString)
        {
            return baseString.AddToEndIfMissing(@"\");
        }

        public static string AddToEndIfMissing(this string baseString, string toAdd)
        {
            // "abc" with "/" becomes "abc/", while "abc/" is returned unchanged.
            return baseString.EndsWith(toAdd) == false ? $"{baseString}{toAdd}" : baseString;
        }

        public static string FormatWith(this string format, params object[] args)
        {
            // Uses the current UI culture, so numbers and dates in args follow the user's language
            // settings.
            return string.Format(CultureInfo.CurrentUICulture, format, args);
        }

        public static string GetLast(this string source, int tailLength)
        {
            if (source == null)
                return string.Empty;
            // "abcdef" with 2 gives "ef". A tail as long as the string or longer returns the
            // string itself.
            if (tailLength >= source.Length)
                return source;
            return source.Substring(source.Length - tailLength);
        }
        
        public static byte[] HexToByteArray(this string hex)
        {
            // Reads pairs of hex digits from even offsets, in either case: "0A1f" gives {0x0A,
            // 0x1F}. An odd length makes the last Substring throw ArgumentOutOfRangeException.
            return Enumerable.Range(0, hex.Length)
                             .Where(x => x % 2 == 0)
                             .Select(x => Convert.ToByte(hex.Substring(x, 2), 16))
                             .ToArray();
        }

        public static bool IsEmpty(this string baseString)
        {
            // Unlike IsNullOrEmpty, null gives false here.
            return baseString == string.Empty;
        }

        public static bool IsNotNullOrEmpty(this string baseString)
        {
            return !string.IsNullOrEmpty(baseString);
        }

        public static bool IsNotNullOrWhiteSpace(this string baseString)
        {
            return !string.IsNullOrWhiteSpace(baseString);
        }

        public static bool IsNull(this string baseString)
        {
            return baseString == null;
        }

        public static bool IsNullOrEmpty(this string baseString)
        {
            return string.IsNullOrEmpty(baseString);
        }

        public static bool IsNullOrWhiteSpace(this string baseString)
        {
            return string.IsNullOrWhiteSpace(baseString);
        }

        public static byte ToByte(this string value, byte defaultValue = 0)
        {
            // The digit check rejects signs, spaces and separators, so "-5" or " 5" give
            // defaultValue. An empty string passes the check but fails TryParse, and an
            // out-of-range value such as "300" also gives defaultValue. A null value throws from
            // All.
            if (!value.All(char.IsDigit))
            {
                return defaultValue;
            }

            return byte.TryParse(value, out var zeroIfZeroOrError) ? zeroIfZeroOrError : defaultValue;
        }

        public static string ToCultureInfoDisplayName(this string name)
        {
            // "wiz" is wizard, corresponding "en-wiz" is Wizard
            if (name.Equals("en-wiz"))
                return "Wizard";

            // GetCultureInfo throws CultureNotFoundException for names it does not know.
            return CultureInfo.GetCultureInfo(name).DisplayName;
        }

        public static int ToInt(this string value, int defaultValue = 0)
        {
            // Same rules as ToByte, with the range of int; "2147483648" gives defaultValue.
            if (!value.All(char.IsDigit))
            {
                return defaultValue;
            }

            return int.TryParse(value, out var zeroIfZeroOrError) ? zeroIfZeroOrError : defaultValue;
        }

        public static short ToShort(this string value, short defaultValue = 0)
        {
            if (!value.All(char.IsDigit))
            {
                return defaultValue;
            }

            // Same rules as ToByte, with the range of short; "40000" gives defaultValue.
            return short.TryParse(value, out var zeroIfZeroOrError) ? zeroIfZeroOrError : defaultValue;
        }

        public static Version ToVersionWithModifier(this string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                // null or empty gives version 0.0.
                return new Version();
            }

            // Empty parts are dropped, so "1..2" reads as 1.2.0. Parts past the third are ignored.
            var numbers = value.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
            var major = GetIndexValueAsIntOrZero(numbers, VersionMajorIndex);
            var minor = GetIndexValueAsIntOrZero(numbers, VersionMinorIndex);
            var build = GetIndexValueAsIntOrZero(numbers, VersionBuildIndex);

            return new Version(major, minor, build);
        }

        public static string Truncate(this string value, int maxChars)
        {
            // The result can be up to three characters longer than maxChars: "abcdef" with 3 gives
            // "abc...".
            return value.Length > maxChars ? $"{value.Substring(0, maxChars)}..." : value;
        }

        private static int GetIndexValueAsIntOrZero(IReadOnlyList<string> value, int index)
        {
            // A missing part counts as 0, so "4" reads as 4.0.0.
            return value.Count <= index ? 0 : IntParseOrDefaultToZero(value[index]);
        }

        private static int IntParseOrDefaultToZero(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return 0;
            }

            if (int.TryParse(value, out var result))
            {
                return result;
            }

            // A part that is one non-digit character becomes its character code, so "a" is 97.
            // Longer non-numeric text such as "rc" gives 0.
            var success = char.TryParse(value, out var letter);
            if (success)
            {
                result = Convert.ToInt32(letter);
            }

            return !success ? 0 : result;
        }
    }
}
