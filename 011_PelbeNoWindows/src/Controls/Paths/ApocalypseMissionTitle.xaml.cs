/*
 * A path graphic with two brush dependency properties, LetterFill and IconFill. Both are created
 * with Brushes.Black as the second argument. Its default style is looked up under the type itself.
 */
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Media;

namespace PelbeNo.Windows.Controls.Paths
{
    public class ApocalypseMissionTitle : PathControl
    {
        protected static readonly DependencyPropertyFactory<ApocalypseMissionTitle> Factory;


        public static readonly DependencyProperty LetterFillProperty;
        public static readonly DependencyProperty IconFillProperty;


        static ApocalypseMissionTitle()
        {
            // These fields are assigned inside the static constructor, so Factory has to be
            // created first; both property registrations below depend on it.
            Factory = new DependencyPropertyFactory<ApocalypseMissionTitle>();
            LetterFillProperty = Factory.CreateProperty(c => c.LetterFill, Brushes.Black);
            IconFillProperty = Factory.CreateProperty(c => c.IconFill, Brushes.Black);


            DefaultStyleKeyProperty.OverrideMetadata(typeof(ApocalypseMissionTitle), new FrameworkPropertyMetadata(typeof(ApocalypseMissionTitle)));
        }


        public Brush LetterFill { get { return (Brush)GetValue(LetterFillProperty); } set { SetValue(LetterFillProperty, value); } }
        public Brush IconFill { get { return (Brush)GetValue(IconFillProperty); } set { SetValue(IconFillProperty, value); } }
    }
}
