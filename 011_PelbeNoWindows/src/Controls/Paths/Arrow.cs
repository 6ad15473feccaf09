/*
 * Direction-aware arrow icon that adds an orientation and a stretch mode to PathControl's fill and
 * hover brushes. The static constructor creates both dependency properties through a factory typed
 * to Arrow and then points the default style key at this type.
 */
using System.Windows;
using PelbeNo.Windows.Enums;

namespace PelbeNo.Windows.Controls.Paths
{
    public class Arrow : PathControl
    {

        /// <summary>
        /// Typed to Arrow so the property selectors below can name Arrow's own members.
        /// </summary>
        protected static readonly DependencyPropertyFactory<Arrow> Factory;
        
        public static readonly DependencyProperty DirectionProperty;

        public static readonly DependencyProperty StretchProperty;

        static Arrow()
        {

            Factory = new DependencyPropertyFactory<Arrow>();

            DirectionProperty = Factory.CreateProperty(c => c.Direction, Direction.Right);
            // Uniform stretch is the default, which scales the arrow without distorting its
            // proportions.
            StretchProperty = Factory.CreateProperty(c => c.Stretch, System.Windows.Media.Stretch.Uniform);

            DefaultStyleKeyProperty.OverrideMetadata(typeof(Arrow), new FrameworkPropertyMetadata(typeof(Arrow)));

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
