/*
 * Returns TrueValue for true and FalseValue for false; both start as Left, the first
 * HorizontalAlignment member, until set.
 */
using System.Windows;

namespace PelbeNo.Windows.Converters
{
    public class BoolToHorizontalAlignment : AbstractConverter<bool, HorizontalAlignment>
    {
        public HorizontalAlignment TrueValue { get; set; }
        public HorizontalAlignment FalseValue { get; set; }

        protected override HorizontalAlignment Convert(bool value)
        {
            return (value) ? this.TrueValue : this.FalseValue;
        }
    }
}
