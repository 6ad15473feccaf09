/*
 * Popup that keeps keyboard focus inside its content. When it opens, it focuses itself and then
 * moves focus forward into the child. If focus leaves the popup entirely while it is still open,
 * it pulls focus back into the child.
 */
using System;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace PelbeNo.Windows.Controls
{
    public class KeyboardFocusablePopup : Popup
    {
        protected override void OnOpened(EventArgs e)
        {
            base.OnOpened(e);
            Focus();
            Child.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
        }

        protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnLostKeyboardFocus(e);
            if (IsKeyboardFocusWithin)
                return;

            if (IsOpen)
                Child.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
        }
    }
}
