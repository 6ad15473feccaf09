/*
 * A PathControl subtype with one extra Brush dependency property, TubeFill, which a style or
 * template for the RespawnTube key can read. The static constructor builds this class's factory,
 * registers TubeFill through it, then overrides the default style key.
 */
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Media;

namespace PelbeNo.Windows.Controls.Paths
{
    public class RespawnTube : PathControl
    {
        protected static readonly DependencyPropertyFactory<RespawnTube> Factory;

        public static readonly DependencyProperty TubeFillProperty;

        static RespawnTube()
        {
            // Must come before the CreateProperty call below, which reads Factory.
            Factory = new DependencyPropertyFactory<RespawnTube>();
            
            TubeFillProperty = Factory.CreateProperty(c => c.TubeFill, Brushes.Black);

            DefaultStyleKeyProperty.OverrideMetadata(typeof(RespawnTube), new FrameworkPropertyMetadata(typeof(RespawnTube)));
        }


        public Brush TubeFill
        {
            // GetValue returns object, so the value is cast back to Brush here.
            get => (Brush)GetValue(TubeFillProperty);
            set { SetValue(TubeFillProperty, value); }
        }
    }
}
