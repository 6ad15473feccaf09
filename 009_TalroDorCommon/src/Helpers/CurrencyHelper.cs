/*
 * Extension helpers that turn a decimal amount or a CurrencyType into display text, symbols,
 * three-letter labels, coin and note lists, and a USD multiplier. The single-argument
 * FormatCurrency and a parameterless Denominations call both read the shared DefaultCurrency
 * field.
 */
using TalroDor.Common.Enums;
using System.Globalization;
using System.Collections.Generic;
using System;

namespace TalroDor.Common.Helpers
{ 
    public static class CurrencyHelper
    {
        /// <summary>
        /// Public and mutable, so changing it switches the currency for every later
        /// FormatCurrency(decimal) call and every Denominations() call made without an argument.
        /// </summary>
        public static CurrencyType DefaultCurrency = CurrencyType.Usd;

        /// <summary>
        /// Uses a custom pattern from ToFormat, not culture currency formatting, so no group
        /// separators appear: with Usd, 1234.567 gives "$1234.57".
        /// </summary>
        public static string FormatCurrency(this decimal currency)
        {
            var format = DefaultCurrency.ToFormat();
            return currency.ToString(format);
        }

        /// <summary>
        /// Culture-based cases follow that culture's currency rules, for example 1234.5 gives
        /// "$1,234.50" for en-US, "£1,234.50" for en-GB and roughly "1.234,50 €" for "de". Usd, Mxn
        /// and any unlisted value take the en-US default.
        /// </summary>
        public static string FormatCurrency(this decimal price, CurrencyType currencyType)
        {
            string returnStatement;
            switch (currencyType)
            {
                case CurrencyType.NoCurrency:
                    returnStatement = price.ToString("N");
                    break;
                case CurrencyType.Aud:
                    returnStatement = string.Format(CultureInfo.CreateSpecificCulture("en-AU"), "{0:C}", price);
                    break;
                case CurrencyType.Cad:
                    // Interpolation uses the current thread culture, so the decimal separator in
                    // "5.00 CAD" depends on the machine's settings.
                    returnStatement = $"{price:0.00} CAD";
                    break;
                case CurrencyType.Gbp:
                    returnStatement = string.Format(CultureInfo.CreateSpecificCulture("en-GB"), "{0:C}", price);
                    break;
                case CurrencyType.Eur:
                    returnStatement = string.Format(CultureInfo.CreateSpecificCulture("de"), "{0:C}", price);
                    break;
                case CurrencyType.Aed:
                    returnStatement = $"{price:0.00} AED";
                    break; 
                case CurrencyType.Sar:
                    returnStatement = $"{price:0.00} SAR";
                    break;
                default:
                    returnStatement = string.Format(CultureInfo.CreateSpecificCulture("en-US"), "{0:C}", price);
                    break;
            }

            return returnStatement;
        }

        /// <summary>
        /// Returns a custom numeric pattern in which the symbol is literal text, so the value is
        /// always rounded to two decimals. NoCurrency and unlisted values fall through to "$0.00".
        /// </summary>
        public static string ToFormat(this CurrencyType currency)
        {
            switch (currency)
            {
                case CurrencyType.Aed:
                    return "0.00 AED";
                case CurrencyType.Sar:
                    return "0.00 SAR";
                case CurrencyType.Usd:
                case CurrencyType.Aud:
                case CurrencyType.Cad:
                case CurrencyType.Mxn:
                    return "$0.00";
                case CurrencyType.Gbp:
                    return "£0.00";
                case CurrencyType.Eur:
                    return "0.00 €";
            }
            return "$0.00";
        }

        public static string ToThreeLetterLabel(this CurrencyType currency)
        {
            // Uppercases the enum name (Usd gives "USD"); NoCurrency gives null.
            return currency != CurrencyType.NoCurrency ? currency.ToString().ToUpper() : null;
        }

        /// <summary>
        /// Denominations returns these same list instances, so a caller that modifies a returned
        /// list changes it for every later caller.
        /// </summary>
        private static List<decimal> _usdDenominations = new List<decimal> {0.01m, 0.05m, 0.10m, 0.25m, 1m, 5m, 10m, 20m, 50m, 100m };
        private static List<decimal> _aedDenominations = new List<decimal> {0.25m, 0.50m, 1m, 5m, 10m, 20m, 50m, 100m, 200m, 500m, 1000m };

        public static List<decimal> Denominations(CurrencyType? currencyType = null)
        {
            currencyType = currencyType ?? DefaultCurrency;
            switch (currencyType)
            {
                case CurrencyType.Usd:
                case CurrencyType.NoCurrency:
                   return _usdDenominations;
                case CurrencyType.Aed:
                case CurrencyType.Sar:
                    return _aedDenominations;
            }

            return _usdDenominations;
        }

        /// <summary>
        /// Examples: Eur returns 1.15, so 100 times it gives 115; NoCurrency and unlisted values
        /// give 1.
        /// </summary>
        public static decimal ToUSDConversionMultiplier(this CurrencyType currencyType)
        {
            switch (currencyType)
            {
                case CurrencyType.Usd: return 1m;
                case CurrencyType.Eur: return 1.15m;
                case CurrencyType.Gbp: return 1.31m;
                case CurrencyType.Aud: return 0.65m;
                case CurrencyType.Cad: return 0.71m;
                case CurrencyType.NoCurrency: return 1m;
                case CurrencyType.Mxn: return 0.054m;
                case CurrencyType.Aed: return 0.27m; 
                case CurrencyType.Sar: return 0.27m; 
            }
            return 1m;
        }
        public static string ToSymbol(this CurrencyType currencyType)
        {
            switch (currencyType)
            {
                case CurrencyType.Usd:
                    return "$";
                case CurrencyType.Eur:
                    return "€";
                case CurrencyType.Gbp:
                    return "£";
                case CurrencyType.Aud:
                    return "$";
                case CurrencyType.Cad:
                    return "$";
                case CurrencyType.NoCurrency:
                    return "";
                case CurrencyType.Mxn:
                    return "$";
                case CurrencyType.Aed:
                    // The trailing space lets a caller put the symbol straight before the number,
                    // giving "AED 5".
                    return "AED ";
                case CurrencyType.Sar:
                    return "﷼";
                default:
                    return "$";
            }
        }
    }
}
