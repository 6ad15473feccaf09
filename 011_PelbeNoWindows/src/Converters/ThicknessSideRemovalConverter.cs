/*
 * Zeroes one side of a Thickness, chosen by the converter parameter, and leaves the other three
 * sides as they were.
 */
using System;
using System.Windows;

namespace PelbeNo.Windows.Converters
{
    public class ThicknessSideRemovalConverter : AbstractConverter<Thickness, Thickness>
    {
        protected override Thickness Convert(Thickness value)
        {
            // Parameter must be a string from "0" to "3", meaning left, top, right and bottom. Any
            // other parameter throws, either while casting and parsing here or in the default
            // case.
            int param = int.Parse((string)Parameter);
            switch (param)
            {
                case 0: value.Left = 0; break; // left side
                case 1: value.Top = 0; break; // top side
                case 2: value.Right = 0; break; // right side
                case 3: value.Bottom = 0; break; // bottom side
                default: throw new InvalidOperationException();
            }
            return value;
        }
    }
}
