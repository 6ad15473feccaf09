/*
 * Maps each of the four Direction values to its own configurable double; a property left unset
 * gives 0.
 */
using System;
using System.Windows.Markup;
using PelbeNo.Windows.Enums;

namespace PelbeNo.Windows.Converters
{
    public class DirectionToDouble : AbstractConverter<Direction, double>
    {
        public double Up { get; set; }
        public double Down { get; set; }
        public double Left { get; set; }
        public double Right { get; set; }

        protected override double Convert(Direction value)
        {
            switch (value)
            {
                case Direction.Left:
                    return Left;
                case Direction.Up:
                    return Up;
                case Direction.Right:
                    return Right;
                case Direction.Down:
                    return Down;
                default:
                            // Any value outside the four named directions, such as an undefined
                            // number cast to Direction, throws ArgumentOutOfRangeException.
                            throw new ArgumentOutOfRangeException(nameof(value));
            }
        }
    }
}
