/*
 * Lower-cases a bound string using the current culture's rules and passes null through.
 * ConvertBack returns the edited text unchanged.
 */
using System;
using System.Windows;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Windows.Extensions;

namespace PelbeNo.Windows.Converters
{
    public class StringToLower : AbstractConverter<string, string>
    {
        protected override string Convert(string value)
        {
            return value?.ToLower();
        }
        protected override string ConvertBack(string value)
        {
            return value;
        }
    }
}
