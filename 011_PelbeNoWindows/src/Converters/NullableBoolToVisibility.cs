/*
 * Maps a nullable bool to one of three configurable Visibility values. Null is tested before
 * value.Value is read, so a null input yields NullVisibility.
 */
using System.Windows;

namespace PelbeNo.Windows.Converters
{
    public class NullableBoolToVisibility : AbstractConverter<bool?, Visibility>
    {
        protected override bool CanConvertNulls { get { return true; } }

        public Visibility TrueVisibility { get; set; }
        public Visibility FalseVisibility { get; set; }
        public Visibility NullVisibility { get; set; }

        protected override Visibility Convert(bool? value)
        {
            if (value != null)
            {
                return value.Value ? TrueVisibility : FalseVisibility;
            }

            return NullVisibility;
        }
    }
}
