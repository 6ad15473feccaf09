/*
 * Flips a Visibility through the ToOpposite extension. When UseHidden is set, a Collapsed result
 * becomes Hidden instead, so the element keeps its layout space.
 */
using System.Windows;
using PelbeNo.Windows.Extensions;

namespace PelbeNo.Windows.Converters
{
    public class InvertVisibility : AbstractConverter<Visibility, Visibility>
    {
        public bool UseHidden { get; set; }

        protected override Visibility Convert(Visibility value)
        {
            var returnValue = value.ToOpposite();
            if (UseHidden && returnValue == Visibility.Collapsed)
                returnValue = Visibility.Hidden;
            return returnValue;
        }

        protected override Visibility ConvertBack(Visibility value)
        {
            // Converting back applies the same mapping as converting forward.
            return Convert(value);
        }
    }
}
