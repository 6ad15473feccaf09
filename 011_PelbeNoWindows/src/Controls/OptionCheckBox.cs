/*
 * Two-option toggle control. Its template supplies two buttons, one per option, and clicking
 * either button flips the IsChecked dependency property. A hovered option button is highlighted
 * with MouseOverForeground, the control's Foreground is restored when the pointer leaves, and
 * after each toggle focus moves to the other option's button. TrueOption and FalseOption hold the
 * labels and default to Yes and No. CheckedForeground is stored as a property, but this class
 * never reads it.
 */
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace PelbeNo.Windows.Controls
{
    [TemplatePart(Name="UncheckedTrueOption", Type=typeof(TextBlock))]
    [TemplatePart(Name="UncheckedFalseOption", Type=typeof(TextBlock))]
    
    public class OptionCheckBox : StyledControl<OptionCheckBox>
    {
        public bool IsChecked {
            get => (bool)GetValue(IsCheckedProperty);
            set => SetValue(IsCheckedProperty, value);
        }
        public static readonly DependencyProperty IsCheckedProperty = Factory.CreateProperty<bool>(c => c.IsChecked);

        public Brush CheckedForeground
        {
            get => (Brush)GetValue(CheckedForegroundProperty);
            set => SetValue(CheckedForegroundProperty, value);
        }
        public static readonly DependencyProperty CheckedForegroundProperty = Factory.CreateProperty<Brush>(c => c.CheckedForeground);
        
        public Brush MouseOverForeground
        {
            get => (Brush)GetValue(MouseOverForegroundProperty);
            set => SetValue(MouseOverForegroundProperty, value);
        }
        
        public static readonly DependencyProperty MouseOverForegroundProperty = Factory.CreateProperty<Brush>(c => c.MouseOverForeground);

        private const string DefaultTrueOption = "Yes";
        public string TrueOption
        {
            get => (string)GetValue(TrueOptionProperty);
            set => SetValue(TrueOptionProperty, value);
        }
        public static readonly DependencyProperty TrueOptionProperty =Factory.CreateProperty<string>(c => c.TrueOption, DefaultTrueOption);

        private const string DefaultFalseOption = "No";
        public string FalseOption
        {
            get => (string)GetValue(FalseOptionProperty);
            set => SetValue(FalseOptionProperty, value);
        }
        public static readonly DependencyProperty FalseOptionProperty = Factory.CreateProperty<string>(c => c.FalseOption, DefaultFalseOption);

        private Button _uncheckedTrueOption;
        private Button _uncheckedFalseOption;

        /// <summary>
        /// Both parts are fetched and hooked up each time the template is applied. HookupEvents
        /// uses them without a null check, so the template is expected to provide both buttons.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            _uncheckedTrueOption = GetTemplateChild<Button>("UncheckedTrueOption", false);
            _uncheckedFalseOption = GetTemplateChild<Button>("UncheckedFalseOption", false);
            HookupEvents(_uncheckedTrueOption);
            HookupEvents(_uncheckedFalseOption);
        }
        
        private void HookupEvents(Button optionButton)
        {
            optionButton.MouseEnter += OptionMouseEnter;
            optionButton.MouseLeave += OptionMouseLeave;
            optionButton.Click += OptionClick;
        }
        
        private void OptionMouseEnter(object sender, MouseEventArgs e)
        {
            var option = sender as Button;
            if(option != null)
            {
                option.Foreground = MouseOverForeground;
            }
        }

        /// <summary>
        /// Resets the button to the control's Foreground rather than to whatever brush the button
        /// had before the hover.
        /// </summary>
        private void OptionMouseLeave(object sender, MouseEventArgs e)
        {
            var option = sender as Button;
            if(option != null)
            {
                option.Foreground = Foreground;
            }
        }

        /// <summary>
        /// Both buttons toggle the same flag, so clicking either one flips IsChecked no matter
        /// which option it shows. For example, from false a click sets true and focuses the
        /// false-option button, and the next click sets false and focuses the true-option button.
        /// </summary>
        private void OptionClick(object sender, RoutedEventArgs routedEventArgs)
        {
            IsChecked = !IsChecked;
            if (IsChecked)
            {
                _uncheckedFalseOption.Focus();
            }
            else
            {
                _uncheckedTrueOption.Focus();
            }
        }
    }
}
