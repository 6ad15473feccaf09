/*
 * A touch keypad control that builds a decimal value one key at a time. Key strings arrive through
 * NumberCommand, and OnNumberClick shifts ActualValue and adds the new digit, or handles the
 * delete, sign and enter keys, then clamps the result to MinimumValue and MaximumValue. Each
 * change to ActualValue reformats DisplayValue as the unsigned magnitude, while the sign is shown
 * separately through ShowPositiveIcon and ShowNegativeIcon. Changing IsOpen arms FirstEntry, so
 * the next digit replaces the old value instead of extending it.
 */
using System;
using System.Windows;
using System.Windows.Input;
using PelbeNo.Windows.Commands;

namespace PelbeNo.Windows.Controls
{

    public class TouchCalculator : StyledControl<TouchCalculator>
    {

        public static readonly DependencyProperty ActualValueProperty = Factory
            .CreateProperty(c => c.ActualValue, decimal.Zero, c => c.OnActualValueChanged());

        public static readonly DependencyProperty DisplayValuedProperty = Factory
            .CreateProperty(c => c.DisplayValue, "0");

        public static readonly DependencyProperty EnableDecimalProperty = Factory
            .CreateProperty(c => c.EnableDecimal);

        public static readonly DependencyProperty MinimumValueProperty = Factory
            .CreateProperty(c => c.MinimumValue, decimal.Zero);

        /// <summary>
        /// The upper bound defaults to 999999; ValidateMinMax clamps key edits into the
        /// MinimumValue to MaximumValue range.
        /// </summary>
        public static readonly DependencyProperty MaximumValueProperty = Factory
            .CreateProperty<decimal>(c => c.MaximumValue, 999999);

        public static readonly DependencyProperty ShowSubmitButtonsProperty = Factory
            .CreateProperty(c => c.ShowSubmitButtons);

        public static readonly DependencyProperty NumberCommandProperty = Factory
            .CreateProperty(c => c.NumberCommand);

        /// <summary>
        /// Its change callback arms FirstEntry, so after the keypad opens or closes the next digit
        /// starts a fresh value.
        /// </summary>
        public static readonly DependencyProperty IsOpenProperty = Factory
            .CreateProperty(c => c.IsOpen, c => c.OnOpen());

        public static readonly DependencyProperty ShowPositiveIconProperty = Factory
            .CreateProperty(c => c.ShowPositiveIcon);

        public static readonly DependencyProperty ShowNegativeIconProperty = Factory
            .CreateProperty(c => c.ShowNegativeIcon);

        public static readonly DependencyProperty ApplyCommandProperty = Factory
            .CreateProperty(c => c.ApplyCommand);

        public static readonly DependencyProperty CancelCommandProperty = Factory
            .CreateProperty(c => c.CancelCommand);

        public static readonly DependencyProperty TogglePositiveNegativeCommandProperty = Factory
       .CreateProperty(c => c.TogglePositiveNegativeCommand);

        public TouchCalculator()
        {
            // The command parameter must be a string or null, because any other type makes the
            // cast throw. The toggle command ignores its parameter and always flips the sign.
            this.NumberCommand = new RelayCommand(x => OnNumberClick((string)x));
            this.TogglePositiveNegativeCommand = new RelayCommand(x => OnTogglePositiveNegative(null));
        }

        public decimal ActualValue
        {
            get { return (decimal)this.GetValue(ActualValueProperty); }
            set { this.SetValue(ActualValueProperty, value); }
        }

        public string DisplayValue
        {
            get { return (string)this.GetValue(DisplayValuedProperty); }
            set { this.SetValue(DisplayValuedProperty, value); }
        }

        public bool EnableDecimal
        {
            get { return (bool)this.GetValue(EnableDecimalProperty); }
            set { this.SetValue(EnableDecimalProperty, value); }
        }

        public decimal MinimumValue
        {
            get { return (decimal)this.GetValue(MinimumValueProperty); }
            set { this.SetValue(MinimumValueProperty, value); }
        }

        public decimal MaximumValue
        {
            get { return (decimal)this.GetValue(MaximumValueProperty); }
            set { this.SetValue(MaximumValueProperty, value); }
        }

        public bool ShowSubmitButtons
        {
            get { return (bool)this.GetValue(ShowSubmitButtonsProperty); }
            set { this.SetValue(ShowSubmitButtonsProperty, value); }
        }

        public ICommand NumberCommand
        {
            get { return (ICommand)this.GetValue(NumberCommandProperty); }
            set { this.SetValue(NumberCommandProperty, value); }
        }

        public bool IsOpen
        {
            get { return (bool)this.GetValue(IsOpenProperty); }
            set { this.SetValue(IsOpenProperty, value); }
        }

        public bool ShowPositiveIcon
        {
            get { return (bool)this.GetValue(ShowPositiveIconProperty); }
            set { this.SetValue(ShowPositiveIconProperty, value); }
        }

        public bool ShowNegativeIcon
        {
            get { return (bool)this.GetValue(ShowNegativeIconProperty); }
            set { this.SetValue(ShowNegativeIconProperty, value); }
        }

        public ICommand ApplyCommand
        {
            get { return (ICommand)this.GetValue(ApplyCommandProperty); }
            set { this.SetValue(ApplyCommandProperty, value); }
        }

        public ICommand CancelCommand
        {
            get { return (ICommand)this.GetValue(CancelCommandProperty); }
            set { this.SetValue(CancelCommandProperty, value); }
        }

        public ICommand TogglePositiveNegativeCommand
        {
            get { return (ICommand)this.GetValue(TogglePositiveNegativeCommandProperty); }
            set { this.SetValue(TogglePositiveNegativeCommandProperty, value); }
        }

        /// <summary>
        /// FirstEntry makes the next editing key reset ActualValue to 0. IsNegative is the sign
        /// applied to each new digit. _lastInput remembers the previous key so that a pending point
        /// can be noticed.
        /// </summary>
        private bool FirstEntry { get; set; }
        private bool IsNegative { get; set; }
        private string _lastInput;

        private void OnNumberClick(string input)
        {
            if (string.IsNullOrEmpty(input))
                return;

            if (input == "-")
            {
                // Sign keys act only when one of the sign icons is shown; otherwise they are
                // swallowed.
                if (ShowPositiveIcon || ShowNegativeIcon)
                    OnTogglePositiveNegative(false);
                return;
            }
            else if (input == "+")
            {
                if (ShowPositiveIcon || ShowNegativeIcon)
                    OnTogglePositiveNegative(true);

                return;
            }
            else if (input == "ENTER")
            {
                // Closing first re-arms FirstEntry through the IsOpen callback. ApplyCommand then
                // runs with the value as it stands, without another clamp.
                this.IsOpen = false;
                this.ApplyCommand?.Execute(null);
                return;
            }

            // decimal not allowed unless EnableDecimal
            if (input == ".")
            {
                if (this.DisplayValue.Contains("."))
                    return;

                if (EnableDecimal)
                    _lastInput = input;
                return;
            }

            // The first editing key after opening discards the previous value, so typing replaces
            // it rather than appending to it.
            if (FirstEntry)
            {
                FirstEntry = false;
                this.ActualValue = 0;
            }

            //remove the last digit when pressing delete
            if (input == "D")
            {
                if (DisplayValue.Length > 0)
                {
                    DisplayValue = DisplayValue.Length == 1 ? "0" : DisplayValue.Remove(DisplayValue.Length - 1);
                    // Reverses the digit shift. With EnableDecimal, display 0.53 becomes 0.5,
                    // which is parsed and divided by 10 to give 0.05; without it, 53 becomes 5. A
                    // display that can't be parsed falls back to MinimumValue, and the sign is
                    // reapplied from IsNegative.
                    ActualValue = (decimal.TryParse(DisplayValue, out var v) ? v : MinimumValue) * (IsNegative ? -1 : 1) / (EnableDecimal ? 10 : 1);
                    ValidateMinMax();

                    // Deleting down to the minimum re-arms FirstEntry, so the next digit starts
                    // over.
                    if (this.ActualValue == this.MinimumValue)
                        this.FirstEntry = true;
                }
                return;
            }
            else
            {
                if (_lastInput == ".")
                    this.DisplayValue += ".";

                if (decimal.TryParse(input, out var value))
                {
                    // Cash-register style entry: "00" shifts two places and parses to 0, while
                    // other digits shift one place. With EnableDecimal the digit lands in the
                    // hundredths, e.g. 0.05 then 3 gives 0.5 + 0.03 = 0.53, and 00 after that
                    // gives 53.00.
                    this.ActualValue = (this.ActualValue * (input == "00" ? 100 : 10));
                    this.ActualValue = this.ActualValue + (value / (EnableDecimal ? 100 : 1)) * (IsNegative ? -1 : 1);
                }

                ValidateMinMax();
            }

            _lastInput = input;
        }

        private void OnOpen()
        {
            this.FirstEntry = true;
        }

        /// <summary>
        /// null flips the sign, true forces positive and false forces negative. The icons and the
        /// sign of ActualValue are brought into line and then clamped, so with the default
        /// MinimumValue of 0 a negative value becomes 0.
        /// </summary>
        private void OnTogglePositiveNegative(bool? forcePositive)
        {
            if (forcePositive.HasValue)
                IsNegative = !forcePositive.Value;
            else
                IsNegative = !IsNegative;

            ShowPositiveIcon = !IsNegative;
            ShowNegativeIcon = IsNegative;

            if ((ActualValue > 0 && IsNegative) || (ActualValue < 0 && !IsNegative))
                ActualValue = ActualValue * -1;

            ValidateMinMax();
        }

        private void OnActualValueChanged()
        {
            // DisplayValue never carries a minus sign. With EnableDecimal it always shows two
            // places (5 becomes "5.00"); otherwise it shows up to two places only when needed (5
            // becomes "5").
            var value = Math.Abs(this.ActualValue);
            DisplayValue = value.ToString(EnableDecimal ? "0.00" : "0.##");
        }

        private void ValidateMinMax()
        {
            this.ActualValue = Math.Max(Math.Min(this.ActualValue, this.MaximumValue), this.MinimumValue);
            // Called explicitly so that DisplayValue is refreshed even when clamping leaves
            // ActualValue unchanged.
            OnActualValueChanged();
        }
    }

}
