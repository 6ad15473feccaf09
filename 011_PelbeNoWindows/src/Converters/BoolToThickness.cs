/*
 * Maps true and false to two configurable Thickness values; an unset value is zero on every side.
 */
using System.Windows;

namespace PelbeNo.Windows.Converters
{
    public class BoolToThickness : AbstractConverter<bool, Thickness>
    {
        public Thickness TrueThickness { get; set; }
        public Thickness FalseThickness { get; set; }

        protected override Thickness Convert(bool value)
        {
            return value ? TrueThickness : FalseThickness;
        }
    }
}
