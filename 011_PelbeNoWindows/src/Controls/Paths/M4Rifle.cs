/*
 * Rifle icon control with separate trigger and magazine-highlight brushes in addition to
 * PathControl's fill and hover brushes. Both extra brushes are registered in the static
 * constructor with white defaults, and then the default style key is set to this type.
 */
using System.Windows;
using System.Windows.Media;

namespace PelbeNo.Windows.Controls.Paths
{
    public class M4Rifle : PathControl
    {

        protected static readonly DependencyPropertyFactory<M4Rifle> Factory;
        
        public static readonly DependencyProperty TriggerFillProperty;
        
        public static readonly DependencyProperty MagazineHighlightFillProperty;

        static M4Rifle()
        {
            Factory = new DependencyPropertyFactory<M4Rifle>();

            // White default for both brushes; neither changes on hover, since only Fill and Stroke
            // are swapped.
            TriggerFillProperty = Factory.CreateProperty(c => c.TriggerFill, Brushes.White);
            
            MagazineHighlightFillProperty = Factory.CreateProperty(c => c.MagazineHighlightFill, Brushes.White);
            DefaultStyleKeyProperty.OverrideMetadata(typeof(M4Rifle), new FrameworkPropertyMetadata(typeof(M4Rifle)));
        }

        public Brush TriggerFill 
        { 
            get => (Brush)GetValue(TriggerFillProperty); 
            set => SetValue(TriggerFillProperty, value); 
        }

        public Brush MagazineHighlightFill
        {
            get => (Brush)GetValue(MagazineHighlightFillProperty);
            set => SetValue(MagazineHighlightFillProperty, value);
        }

        
    }
}
