/*
 * Path control with two brush dependency properties, LetterFill and IconFill, both black unless
 * overridden. Its static constructor creates the per-type factory, registers the two properties
 * through it, and then redirects the default style key to this type.
 */
using System.Windows;
using System.Windows.Media;


namespace PelbeNo.Windows.Controls.Paths
{
    public class TacticalMissionTitle : PathControl
    {
        #region StaticMembers
        protected static readonly DependencyPropertyFactory<TacticalMissionTitle> Factory;
        static TacticalMissionTitle()
        {
            Factory = new DependencyPropertyFactory<TacticalMissionTitle>();
            LetterFillProperty = Factory.CreateProperty(c => c.LetterFill, Brushes.Black);
            IconFillProperty = Factory.CreateProperty(c => c.IconFill, Brushes.Black);
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TacticalMissionTitle), new FrameworkPropertyMetadata(typeof(TacticalMissionTitle)));
        }
        #endregion

        #region LetterFill
        public static readonly DependencyProperty LetterFillProperty;
        public Brush LetterFill
        {
            get { return (Brush)GetValue(LetterFillProperty); }
            set { SetValue(LetterFillProperty, value); }
        }
        #endregion

        #region IconFill
        public static readonly DependencyProperty IconFillProperty;
        public Brush IconFill
        {
            // Writes a local value, which outranks any style setter until it is cleared.
            get { return (Brush)GetValue(IconFillProperty); }
            set { SetValue(IconFillProperty, value); }
        }
        #endregion
    }
}
