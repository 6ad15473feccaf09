/*
 * Picks one of three configured margins according to the Visibility value. An integer cast to
 * Visibility that matches none of the three named members throws ArgumentOutOfRangeException.
 */
using System;
using System.Windows;

namespace PelbeNo.Windows.Converters
{
    public class VisibilityToThickness : AbstractConverter<Visibility, Thickness>
    {
        public Thickness VisibleMargin { get; set; }
        public Thickness HiddenMargin { get; set; }
        public Thickness CollapsedMargin { get; set; }

        protected override Thickness Convert(Visibility value)
        {
            switch (value)
            {
                case Visibility.Visible: return VisibleMargin;
                case Visibility.Hidden: return HiddenMargin;
                case Visibility.Collapsed: return CollapsedMargin;
                default: throw new ArgumentOutOfRangeException("value");
            }
        }
    }
}
