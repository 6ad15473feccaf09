/*
 * Picks one of two configurable GridLength values for a bool, FalseValue for false and TrueValue
 * for true; no reverse conversion is defined here.
 */
using System.Windows;
using System.Windows.Markup;

namespace PelbeNo.Windows.Converters
{
    public class BoolToGridLength : AbstractConverter<bool, GridLength>
    {
        public GridLength TrueValue { get; set; }
        public GridLength FalseValue { get; set; }

        protected override GridLength Convert(bool value)
        {
            return !value ? FalseValue : TrueValue;
        }
    }
}
