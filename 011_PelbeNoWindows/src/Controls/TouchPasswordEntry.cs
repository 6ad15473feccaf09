/*
 * A PIN-style keypad that collects digits into Value, while DisplayValue shows one asterisk per
 * character, or "----" when Value is empty. Key strings arrive through NumberCommand: digits are
 * appended and "D" removes the last character. A non-empty Message replaces the masked display and
 * sets HasError. The next key press clears that Message, and Message's change callback then
 * restores the masked view.
 */
using System.Windows;
using System.Windows.Input;
using PelbeNo.Windows.Commands;

namespace PelbeNo.Windows.Controls
{
    public class TouchPasswordEntry:StyledControl<TouchPasswordEntry>
    {
        public static readonly DependencyProperty DisplayValuedProperty = Factory
            .CreateProperty(c => c.DisplayValue);

        /// <summary>
        /// Both Value and Message refresh DisplayValue and HasError when they change.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = Factory
            .CreateProperty(c => c.Value, c => c.UpdateDisplayValue());

        public static readonly DependencyProperty MessageProperty = Factory
           .CreateProperty(c => c.Message, c => c.UpdateDisplayValue());

        public static readonly DependencyProperty NumberCommandProperty = Factory
           .CreateProperty(c => c.NumberCommand);

        public static readonly DependencyProperty HideHeaderProperty = Factory
          .CreateProperty(c => c.HideHeader);

        public static readonly DependencyProperty HasErrorProperty = Factory
        .CreateProperty(c => c.HasError);

        public TouchPasswordEntry()
        {
            this.Value = string.Empty;
            this.DisplayValue = "----";
            this.NumberCommand = new RelayCommand(x => OnNumberClick((string)x));
        }

        public string DisplayValue
        {
            get { return (string)this.GetValue(DisplayValuedProperty); }
            set { this.SetValue(DisplayValuedProperty, value); }
        }

        public string Value
        {
            get { return (string)this.GetValue(ValueProperty); }
            set { this.SetValue(ValueProperty, value); }
        }

        public string Message
        {
            get { return (string)this.GetValue(MessageProperty); }
            set { this.SetValue(MessageProperty, value); }
        }

        public ICommand NumberCommand
        {
            get { return (ICommand)this.GetValue(NumberCommandProperty); }
            set { this.SetValue(NumberCommandProperty, value); }
        }

        public bool HideHeader
        {
            get { return (bool)this.GetValue(HideHeaderProperty); }
            set { this.SetValue(HideHeaderProperty, value); }
        }

        public bool HasError
        {
            get { return (bool)this.GetValue(HasErrorProperty); }
            set { this.SetValue(HasErrorProperty, value); }
        }

        /// <summary>
        /// Counts digit presses. The first digit replaces whatever Value held, such as a preset
        /// value, instead of appending to it; the count is only ever incremented.
        /// </summary>
        private int _numberClickCount;

        private void OnNumberClick(string input)
        {
            if (int.TryParse(input, out var num))
            {
                if (this._numberClickCount == 0)
                    this.Value = num.ToString();
                else
                    this.Value = this.Value + num.ToString();
                this._numberClickCount++;
            }
            else if (input ==  "D" && this.Value.Length>0)
            {
                this.Value = this.Value.Remove(this.Value.Length - 1);
            }

            // Clearing a Message lets its change callback redraw the display. When there is no
            // Message, the redraw is called directly, so every key press leaves the display
            // current.
            if (!string.IsNullOrEmpty(this.Message))
                this.Message = string.Empty;
            else
                UpdateDisplayValue();
        }

        private void UpdateDisplayValue()
        {
            // A pending Message takes priority over the masked value and flags an error.
            if (!string.IsNullOrEmpty(this.Message))
            {
                this.DisplayValue = this.Message;
                this.HasError = true;
                return;
            }

            // A Value of "123" shows "***"; an empty or null Value shows the placeholder.
            this.DisplayValue = string.IsNullOrEmpty(Value) ? "----" : new string('*', Value.Length);

            this.HasError = false;
        }
    };
}
