/*
 * A PathControl subtype that adds two Brush dependency properties, LetterFill and IconFill, which
 * a style or template can bind separately. The static constructor first builds this class's
 * factory, then registers both properties with Brushes.Black as their second argument, and only
 * then overrides the default style key.
 */
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Media;

namespace PelbeNo.Windows.Controls.Paths
{
    public class TraditionalModeMissionTitle : PathControl
    {
        protected static readonly DependencyPropertyFactory<TraditionalModeMissionTitle> Factory;

        public static readonly DependencyProperty LetterFillProperty;
        public static readonly DependencyProperty IconFillProperty;


        static TraditionalModeMissionTitle()
        {
            Factory = new DependencyPropertyFactory<TraditionalModeMissionTitle>();
            
            // The factory must already be assigned here, since both CreateProperty calls read it.
            LetterFillProperty = Factory.CreateProperty(c => c.LetterFill, Brushes.Black);
            IconFillProperty = Factory.CreateProperty(c => c.IconFill, Brushes.Black);


            DefaultStyleKeyProperty.OverrideMetadata(typeof(TraditionalModeMissionTitle), new FrameworkPropertyMetadata(typeof(TraditionalModeMissionTitle)));
        }


        public Brush LetterFill
        {
            // GetValue returns object, so each getter casts the result back to Brush.
            get => (Brush)GetValue(LetterFillProperty);
            set { SetValue(LetterFillProperty, value); }
        }

        public Brush IconFill
        {
            get => (Brush)GetValue(IconFillProperty);
            set { SetValue(IconFillProperty, value); }
        }
    }
}
