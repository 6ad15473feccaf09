/*
 * Adds room for a scrollbar to a base thickness. Collapsed returns ThicknessBase unchanged.
 * Visible or Hidden adds the system scrollbar width to Right when IsVertical is set, or the system
 * scrollbar height to Bottom otherwise.
 */
using System.Windows;

namespace PelbeNo.Windows.Converters
{
    public class VisibilityToScrollbarThickness : AbstractConverter<Visibility, Thickness>
    {
        public bool IsVertical { get; set; }
        public Thickness ThicknessBase { get; set; }

        protected override Thickness Convert(Visibility value)
        {
            if (value == Visibility.Collapsed)
                return ThicknessBase;

            var returnValue = new Thickness(ThicknessBase.Left, ThicknessBase.Top, ThicknessBase.Right, ThicknessBase.Bottom);
            // With a base of (5,5,5,5) and a system scrollbar width of 17, a visible vertical
            // scrollbar yields a Right of 22.
            if (IsVertical)
                returnValue.Right += SystemParameters.VerticalScrollBarWidth;
            else
                returnValue.Bottom += SystemParameters.HorizontalScrollBarHeight;
            return returnValue;
        }
    }
}
