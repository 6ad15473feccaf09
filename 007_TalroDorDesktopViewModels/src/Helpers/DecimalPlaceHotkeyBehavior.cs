/*
 * A TextBox behavior that, when a period key is pressed and the text already contains a '.', moves
 * the caret just past it instead of typing another.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace TalroDor.Desktop.ViewModels.Helpers
{
    public class DecimalPlaceHotkeyBehavior : Behavior<TextBox>
    {
        /// <summary>
        /// Attach our behavior 
        /// </summary>
        protected override void OnAttached()
        {
            base.OnAttached();
            // PreviewKeyDown fires before the TextBox inserts the character, which is what lets
            // setting Handled suppress it.
            this.AssociatedObject.PreviewKeyDown += AssociatedObject_PreviewKeyDown;
        }

        /// <summary>
        /// Deattach our behaviour 
        /// </summary>
        protected override void OnDetaching()
        {
            base.OnDetaching();
            this.AssociatedObject.PreviewKeyDown -= AssociatedObject_PreviewKeyDown;
        }


        /// <summary>
        /// Freezable requires each derived type to create a fresh instance of itself when it is
        /// cloned.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new DecimalPlaceHotkeyBehavior();
        }

        /// <summary>
        /// On user press Decimal key: jump to digits section
        /// </summary>
        private void AssociatedObject_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.OemPeriod || e.Key == Key.Decimal)
            {
                var decimalPlace = AssociatedObject.Text.IndexOf('.');
                if (decimalPlace != -1)
                {
                    // For example, the text "12.50" puts the caret at index 3, just before the
                    // fractional digits. With no '.' present, the key passes through and is typed
                    // normally.
                    AssociatedObject.CaretIndex = decimalPlace + 1;
                    e.Handled = true;
                }
            }
        }
    }
}
