/*
 * Chooses between two XAML-set visibilities by whether the string has content. Both properties
 * start as Visible, the enum's zero value, so each must be set to differ.
 */
using System;
using System.Windows;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Windows.Extensions;

namespace PelbeNo.Windows.Converters
{
    public class StringNullOrEmptyToVisibility : AbstractConverter<string, Visibility>
    {
        public Visibility NullOrEmptyVisibility { get; set; }
        public Visibility NormalVisibility { get; set; }

        protected override Visibility Convert(string value)
        {
            return !string.IsNullOrEmpty(value) ? NormalVisibility : NullOrEmptyVisibility;
        }
    }
}
