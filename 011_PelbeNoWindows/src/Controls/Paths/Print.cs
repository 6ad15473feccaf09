/*
 * Path control with one extra brush property, BodyFill, which stays white unless a style or a
 * local value sets it. The factory is created first because the property is registered through it,
 * and the default style key is redirected to this type last.
 */
using System.Windows;
using System.Windows.Media;


namespace PelbeNo.Windows.Controls.Paths
{
    /// <summary>
    /// Printer
    /// </summary>
    public class Print : PathControl
    {
        #region StaticMembers
        protected static readonly DependencyPropertyFactory<Print> Factory;
        static Print()
        {
            Factory = new DependencyPropertyFactory<Print>();
            BodyFillProperty = Factory.CreateProperty(c => c.BodyFill, Brushes.White);
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Print), new FrameworkPropertyMetadata(typeof(Print)));
        }
        #endregion


        #region BodyFill
        public static readonly DependencyProperty BodyFillProperty;
        public Brush BodyFill
        {
            get { return (Brush)GetValue(BodyFillProperty); }
            set { SetValue(BodyFillProperty, value); }
        }
        #endregion
    }
}
