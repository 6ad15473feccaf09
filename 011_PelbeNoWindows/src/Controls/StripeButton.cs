/*
 * A standard button with one extra dependency property, StripeVisibility, created with
 * Visibility.Visible, and a default style keyed to its own type.
 */
using System.Linq.Expressions;
using System.Windows;

namespace PelbeNo.Windows.Controls
{
    public class StripeButton : System.Windows.Controls.Button
    {
        /// <summary>
        /// Must precede StripeVisibilityProperty, since static initialisers run in order and that
        /// field uses it.
        /// </summary>
        protected static readonly DependencyPropertyFactory<StripeButton> Factory = new DependencyPropertyFactory<StripeButton>();


        public static readonly DependencyProperty StripeVisibilityProperty = Factory.CreateProperty(c => c.StripeVisibility, Visibility.Visible);


        public Visibility StripeVisibility { get { return (Visibility)GetValue(StripeVisibilityProperty); } set { SetValue(StripeVisibilityProperty, value); } }


        static StripeButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(StripeButton), new FrameworkPropertyMetadata(typeof(StripeButton)));
        }
    }
}
