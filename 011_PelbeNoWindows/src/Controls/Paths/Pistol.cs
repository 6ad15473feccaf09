/*
 * Path control that adds one brush property, TriggerFill, white by default, which can be set apart
 * from the rest of the control. The static constructor builds the factory, registers the property
 * through it, and then sets the style key.
 */
using System.Windows;
using System.Windows.Media;


namespace PelbeNo.Windows.Controls.Paths
{
    public class Pistol : PathControl
    {
        #region StaticMembers
        protected static readonly DependencyPropertyFactory<Pistol> Factory;
        static Pistol()
        {
            Factory = new DependencyPropertyFactory<Pistol>();
            TriggerFillProperty = Factory.CreateProperty(c => c.TriggerFill, Brushes.White);
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Pistol), new FrameworkPropertyMetadata(typeof(Pistol)));
        }
        #endregion

        #region TriggerFill
        public static readonly DependencyProperty TriggerFillProperty;
        public Brush TriggerFill
        {
            get { return (Brush)GetValue(TriggerFillProperty); }
            set { SetValue(TriggerFillProperty, value); }
        }
        #endregion
    }
}
