/*
 * Path control exposing three separately settable brushes, LightningBoltFill, MembraneFill and
 * ButtonFill, all white by default. Each brush is registered through one factory created at the
 * start of the static constructor, and the default style key is pointed at this type afterwards. A
 * brush left unset by both style and local value falls back to white.
 */
using System.Windows;
using System.Windows.Media;


namespace PelbeNo.Windows.Controls.Paths
{
    public class StressX : PathControl
    {
        #region StaticMembers
        protected static readonly DependencyPropertyFactory<StressX> Factory;
        static StressX()
        {
            Factory = new DependencyPropertyFactory<StressX>();
            // Each registration pairs a property selector with its default. The result must land
            // in the matching static field, because the accessors below read and write through
            // that field.
            LightningBoltFillProperty = Factory.CreateProperty(c => c.LightningBoltFill, Brushes.White);
            MembraneFillProperty = Factory.CreateProperty(c => c.MembraneFill, Brushes.White);
            ButtonFillProperty = Factory.CreateProperty(c => c.ButtonFill, Brushes.White);
            DefaultStyleKeyProperty.OverrideMetadata(typeof(StressX), new FrameworkPropertyMetadata(typeof(StressX)));
        }
        #endregion

        #region LightningBoltFill
        public static readonly DependencyProperty LightningBoltFillProperty;
        public Brush LightningBoltFill
        {
            get { return (Brush)GetValue(LightningBoltFillProperty); }
            set { SetValue(LightningBoltFillProperty, value); }
        }
        #endregion

        #region MembraneFill
        public static readonly DependencyProperty MembraneFillProperty;
        public Brush MembraneFill
        {
            get { return (Brush)GetValue(MembraneFillProperty); }
            set { SetValue(MembraneFillProperty, value); }
        }
        #endregion

        #region ButtonFill
        public static readonly DependencyProperty ButtonFillProperty;
        public Brush ButtonFill
        {
            get { return (Brush)GetValue(ButtonFillProperty); }
            set { SetValue(ButtonFillProperty, value); }
        }
        #endregion
    }
}
