/*
 * Picks a font size from the length of a string so that longer text can use a different size. The
 * length is matched against optional per-length sizes, and Characters1 is the fallback when none
 * of them applies.
 */
using System;

namespace PelbeNo.Windows.Converters
{
    public class StringToFontSize : AbstractConverter<String, int>
    {
        /// <summary>
        /// Required fallback size. It is returned when no set CharactersN applies, which includes
        /// every length over 20.
        /// </summary>
        public int Characters1 { get; set; }
        /// <summary>
        /// Optional size for strings of up to N characters. When unset, its branch is skipped and
        /// the search moves on to the next larger N.
        /// </summary>
        public int? Characters2 { get; set; }
        public int? Characters3 { get; set; }
        public int? Characters4 { get; set; }
        public int? Characters5 { get; set; }
        public int? Characters6 { get; set; }
        public int? Characters7 { get; set; }
        public int? Characters8 { get; set; }
        public int? Characters9 { get; set; }
        public int? Characters10 { get; set; }
        public int? Characters11 { get; set; }
        public int? Characters12 { get; set; }
        public int? Characters13 { get; set; }
        public int? Characters14 { get; set; }
        public int? Characters15 { get; set; }
        public int? Characters16 { get; set; }
        public int? Characters17 { get; set; }
        public int? Characters18 { get; set; }
        public int? Characters19 { get; set; }
        public int? Characters20 { get; set; }

        protected override int Convert(string value)
        {
            // Null or empty input is handled as length 1. GetValue has no branch for length 1
            // itself, so such a string gets Characters2 if that is set, and Characters1 otherwise.
            if (string.IsNullOrEmpty(value))
            {
                return GetValue(1);
            }

            return GetValue(value.Length);
        }

        /// <summary>
        /// Returns the size for the smallest N from 2 to 20 where length &lt;= N and CharactersN is
        /// set. The branches are tested in increasing N, so the first match wins. Example: with
        /// Characters4 = 18 and Characters8 = 14 and nothing else set, length 3 gives 18, length 6
        /// gives 14, and length 9 gives Characters1. A length of 0 or 1 also matches the lowest set
        /// N.
        /// </summary>
        private int GetValue(int length)
        {
            var result = Characters1;
            if (length <= 2 && Characters2.HasValue)
            {
                result = Characters2.Value;
            }
            else if (length <= 3 && Characters3.HasValue)
            {
                result = Characters3.Value;
            }
            else if (length <= 4 && Characters4.HasValue)
            {
                result = Characters4.Value;
            }
            else if (length <= 5 && Characters5.HasValue)
            {
                result = Characters5.Value;
            }
            else if (length <= 6 && Characters6.HasValue)
            {
                result = Characters6.Value;
            }
            else if (length <= 7 && Characters7.HasValue)
            {
                result = Characters7.Value;
            }
            else if (length <= 8 && Characters8.HasValue)
            {
                result = Characters8.Value;
            }
            else if (length <= 9 && Characters9.HasValue)
            {
                result = Characters9.Value;
            }
            else if (length <= 10 && Characters10.HasValue)
            {
                result = Characters10.Value;
            }
            else if (length <= 11 && Characters11.HasValue)
            {
                result = Characters11.Value;
            }
            else if (length <= 12 && Characters12.HasValue)
            {
                result = Characters12.Value;
            }
            else if (length <= 13 && Characters13.HasValue)
            {
                result = Characters13.Value;
            }
            else if (length <= 14 && Characters14.HasValue)
            {
                result = Characters14.Value;
            }
            else if (length <= 15 && Characters15.HasValue)
            {
                result = Characters15.Value;
            }
            else if (length <= 16 && Characters16.HasValue)
            {
                result = Characters16.Value;
            }
            else if (length <= 17 && Characters17.HasValue)
            {
                result = Characters17.Value;
            }
            else if (length <= 18 && Characters18.HasValue)
            {
                result = Characters18.Value;
            }
            else if (length <= 19 && Characters19.HasValue)
            {
                result = Characters19.Value;
            }
            else if (length <= 20 && Characters20.HasValue)
            {
                result = Characters20.Value;
            }
            return result;
        }
    }
}
