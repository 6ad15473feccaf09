/*
 * Reshapes a Thickness into a horizontal overlap: top and bottom are cleared, and one side becomes
 * the negative of the other.
 */
using System;
using System.Windows;

namespace PelbeNo.Windows.Converters
{
    public class OverlapMarginConverter : AbstractConverter<Thickness, Thickness>
    {
        protected override Thickness Convert(Thickness value)
        {
            // Parameter must be the string "0" or "1". For example, Left 8 with "0" gives Right
            // -8.
            int param = int.Parse((string)Parameter);
            value.Top = 0;
            value.Bottom = 0;
            switch (param)
            {
                case 0: value.Right = -value.Left; break; // right side
                case 1: value.Left = -value.Right; break; // left side
                default: throw new InvalidOperationException();
            }
            return value;
        }
    }
}
