/*
 * Maps each of the four Direction values to its own configurable Visibility. Unset properties hold
 * Visibility's zero value, Visible, so every direction shows until it is configured.
 */
using System;
using System.Windows;
using System.Windows.Markup;
using PelbeNo.Windows.Enums;

namespace PelbeNo.Windows.Converters
{
    public class DirectionToVisibility : AbstractConverter<Direction, Visibility>
    {
        public Visibility UpVisibility { get; set; }
        public Visibility DownVisibility { get; set; }
        public Visibility LeftVisibility { get; set; }
        public Visibility RightVisibility { get; set; }

        protected override Visibility Convert(Direction value)
        {
            switch (value)
            {
                case Direction.Left:
                    return LeftVisibility;
                case Direction.Up:
                    return UpVisibility;
                case Direction.Right:
                    return RightVisibility;
                case Direction.Down:
                    return DownVisibility;
                default:
                        // Any value outside the four named directions, such as an undefined number
                        // cast to Direction, throws ArgumentOutOfRangeException.
                        throw new ArgumentOutOfRangeException(nameof(value));
            }
        }
    }
}
