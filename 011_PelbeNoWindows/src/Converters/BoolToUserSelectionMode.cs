/*
 * Selects one of two configurable UserSelectionMode values from a bool; a property left unset
 * holds the enum's zero value.
 */
using System.Windows.Markup;
using PelbeNo.Windows.Enums;

namespace PelbeNo.Windows.Converters
{
    public class BoolToUserSelectionMode : AbstractConverter<bool, UserSelectionMode>
    {
        public UserSelectionMode TrueValue { get; set; }
        public UserSelectionMode FalseValue { get; set; }

        protected override UserSelectionMode Convert(bool value)
        {
            return !value ? FalseValue : TrueValue;
        }
    }
}
