/*
 * A HoverButton that flips IsChecked on every click. When CheckedForeground is set, the button
 * uses that brush as its foreground while checked and SavedForeground otherwise. CheckedChanged
 * applies this on each IsChecked change, and OnMouseLeave reapplies it in place of the base
 * handling. With no CheckedForeground, CheckedChanged does nothing and OnMouseLeave falls back to
 * HoverButton.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using PelbeNo.Common;
namespace PelbeNo.Windows.Controls
{
    
    
    public class ToggleHoverButton : HoverButton
    {
        /// <summary>
        /// The class's own property factory, created first in the static constructor because both
        /// properties are registered through it.
        /// </summary>
        protected static readonly DependencyPropertyFactory<ToggleHoverButton> Factory;
        
        public static readonly System.Windows.DependencyProperty IsCheckedProperty;

        public static readonly System.Windows.DependencyProperty CheckedForegroundProperty;

        static ToggleHoverButton()
        {
            Factory = new DependencyPropertyFactory<ToggleHoverButton>();
            ToggleHoverButton.IsCheckedProperty = ToggleHoverButton.Factory.CreateProperty<bool>(c => c.IsChecked, default(System.Boolean), button => CheckedChanged(button));
            ToggleHoverButton.CheckedForegroundProperty = ToggleHoverButton.Factory.CreateProperty<System.Windows.Media.Brush>(c => c.CheckedForeground);
            // Points the default style key at this type so that a theme style for
            // ToggleHoverButton applies.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(ToggleHoverButton), (new System.Windows.FrameworkPropertyMetadata(typeof(ToggleHoverButton))));
        }

        protected override void OnClick()
        {
            base.OnClick();
            // Toggles after the base click handling, and the IsChecked change then runs
            // CheckedChanged.
            IsChecked = !IsChecked;
        }

        public bool IsChecked
        {
            get
            {
                return ((bool)(this.GetValue(ToggleHoverButton.IsCheckedProperty)));
            }
            set
            {
                this.SetValue(ToggleHoverButton.IsCheckedProperty, value);
            }
        }

        public Brush CheckedForeground
        {
            get
            {
                return ((System.Windows.Media.Brush)(this.GetValue(ToggleHoverButton.CheckedForegroundProperty)));
            }
            set
            {
                this.SetValue(ToggleHoverButton.CheckedForegroundProperty, value);
            }
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            if (CheckedForeground == null)
            {
                base.OnMouseLeave(e);
                return;
            }

            // Foreground is written between ChangingForeground true and false, the same bracket
            // that CheckedChanged uses.
            ChangingForeground = true;
            Foreground = IsChecked ? CheckedForeground : SavedForeground;
            ChangingForeground = false;
        }

        private static void CheckedChanged(ToggleHoverButton button)
        {
            if (button.CheckedForeground == null)
            {
                return;
            }

            button.ChangingForeground = true;
            button.Foreground = button.IsChecked ? button.CheckedForeground : button.SavedForeground;
            button.ChangingForeground = false;
        }
    }
}
