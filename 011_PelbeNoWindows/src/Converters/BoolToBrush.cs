/*
 * Maps true and false to two configurable brushes, each of which is null until set.
 */
using System.Windows.Media;

namespace PelbeNo.Windows.Converters
{
    public class BoolToBrush : AbstractConverter<bool, Brush>
    {
        public Brush TrueBrush { get; set; }
        public Brush FalseBrush { get; set; }

        protected override Brush Convert(bool value)
        {
            return value ? TrueBrush : FalseBrush;
        }
    }
}
