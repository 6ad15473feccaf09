/*
 * Wide arrow icon that adds an orientation and a stretch mode to PathControl's fill and hover
 * brushes. Both are dependency properties created in the static constructor through a factory
 * typed to WideArrow, after which the default style key is pointed at this type.
 */
using System.Windows;
using PelbeNo.Windows.Enums;

namespace PelbeNo.Windows.Controls.Paths
{
    public class WideArrow : PathControl
    {
        /// <summary>
        /// Typed to WideArrow so the selectors below can name its own members.
        /// </summary>
        protected static readonly DependencyPropertyFactory<WideArrow> Factory;

        public static readonly DependencyProperty DirectionProperty;

        public static readonly DependencyProperty StretchProperty;

        static WideArrow()
        {
            Factory = new DependencyPropertyFactory<WideArrow>();

            DirectionProperty = Factory.CreateProperty(c => c.Direction, Direction.Right);
            // Uniform stretch is the default, which scales the shape without changing its aspect
            // ratio.
            StretchProperty = Factory.CreateProperty(c => c.Stretch, System.Windows.Media.Stretch.Uniform);

            DefaultStyleKeyProperty.OverrideMetadata(typeof(WideArrow), new FrameworkPropertyMetadata(typeof(WideArrow)));
        }

        public Direction Direction
        {
            get => (Direction)GetValue(DirectionProperty);
            set => SetValue(DirectionProperty, value);
        }

        public System.Windows.Media.Stretch Stretch
        {
            get => (System.Windows.Media.Stretch)GetValue(StretchProperty);
            set => SetValue(StretchProperty, value);
        }
    }
}
