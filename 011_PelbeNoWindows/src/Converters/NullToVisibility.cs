/*
 * Maps null to NullVisibility and any other value to NormalVisibility, which default to Collapsed
 * and Visible. CanConvertNulls lets null reach Convert.
 */
using System.Windows;

namespace PelbeNo.Windows.Converters
{
    public class NullToVisibility : AbstractConverter<object, Visibility>
    {
        public NullToVisibility()
        {
            NullVisibility = Visibility.Collapsed;
            NormalVisibility = Visibility.Visible;
        }

        public Visibility NullVisibility { get; set; }
        public Visibility NormalVisibility { get; set; }

        protected override bool CanConvertNulls => true;

        protected override Visibility Convert(object value)
        {
            return value != null ? NormalVisibility : NullVisibility;
        }
    }
}
