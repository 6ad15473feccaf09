/*
 * Path control adding a LetterBrush brush property that starts as white. Its static constructor
 * creates the factory, registers the property through it, and sets the default style key to this
 * type, so the accessors below have a registered property to use.
 */
using System.Windows;
using System.Windows.Media;


namespace PelbeNo.Windows.Controls.Paths
{
    /// <summary>
    /// Logo used in application
    /// </summary>
    public class TalroDorTextLogo : PathControl
    {
        #region StaticMembers
        protected static readonly DependencyPropertyFactory<TalroDorTextLogo> Factory;
        static TalroDorTextLogo()
        {
            Factory = new DependencyPropertyFactory<TalroDorTextLogo>();
            LetterBrushProperty = Factory.CreateProperty(c => c.LetterBrush, Brushes.White);
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TalroDorTextLogo), new FrameworkPropertyMetadata(typeof(TalroDorTextLogo)));
        }
        #endregion

        #region LetterBrush
        public static readonly DependencyProperty LetterBrushProperty;
        public Brush LetterBrush
        {
            get { return (Brush)GetValue(LetterBrushProperty); }
            set { SetValue(LetterBrushProperty, value); }
        }
        #endregion
    }
}
