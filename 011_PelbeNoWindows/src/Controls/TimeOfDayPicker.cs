/*
 * Edits a time of day as separate hour and minute fields, either in 24-hour form or in 12-hour
 * form with an AM/PM toggle. Value holds the time. ValueChanged splits Value into Hours, Minutes
 * and the AM/PM text. ValidateTime normalizes edited Hours and Minutes and rebuilds Value from
 * them. The static constructor gives these two methods to the property factory as callbacks, and
 * the _isUpdating flag stops ValidateTime from rebuilding Value while ValueChanged is still
 * writing the fields.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using PelbeNo.Common;
using PelbeNo.Common.Extensions;
namespace PelbeNo.Windows.Controls
{
    [System.Windows.TemplatePartAttribute(Name="HoursTextBox", Type=typeof(System.Windows.Controls.TextBox))]
    
    [System.Windows.TemplatePartAttribute(Name="MinutesTextBox", Type=typeof(System.Windows.Controls.TextBox))]
    
    [System.Windows.TemplatePartAttribute(Name="AmPmButton", Type=typeof(System.Windows.Controls.Primitives.ButtonBase))]
    public class TimeOfDayPicker : StyledControl<TimeOfDayPicker>
    {
        
        public static readonly System.Windows.DependencyProperty EnableTwentyFourHourModeProperty;

        public static readonly System.Windows.DependencyProperty ValueProperty;

        public static readonly System.Windows.DependencyProperty HoursProperty;

        public static readonly System.Windows.DependencyProperty MinutesProperty;

        /// <summary>
        /// Holds "AM" or "PM" for the template. It is private and is rewritten from IsAfternoon by
        /// ValueChanged and ValidateTime.
        /// </summary>
        private static readonly System.Windows.DependencyProperty AmPmDisplayProperty;

        /// <summary>
        /// In 12-hour mode, marks the displayed hour as PM, so ValidateTime adds 12 to it when
        /// building Value.
        /// </summary>
        public static readonly System.Windows.DependencyProperty IsAfternoonProperty;

        /// <summary>
        /// True only while ValueChanged copies Value into the fields. The ValidateTime callbacks
        /// that those writes cause then return at once, instead of rebuilding Value from a
        /// half-updated set of fields.
        /// </summary>
        private bool _isUpdating;

        public bool EnableTwentyFourHourMode
        {
            get
            {
                return ((bool)(this.GetValue(TimeOfDayPicker.EnableTwentyFourHourModeProperty)));
            }

            set
            {
                this.SetValue(TimeOfDayPicker.EnableTwentyFourHourModeProperty, value);
            }
        }

        public TimeSpan Value
        {
            get
            {
                return ((System.TimeSpan)(this.GetValue(TimeOfDayPicker.ValueProperty)));
            }

            set
            {
                this.SetValue(TimeOfDayPicker.ValueProperty, value);
            }
        }

        public int Hours
        {
            get
            {
                return ((int)(this.GetValue(TimeOfDayPicker.HoursProperty)));
            }

            set
            {
                this.SetValue(TimeOfDayPicker.HoursProperty, value);
            }
        }

        public int Minutes
        {
            get
            {
                return ((int)(this.GetValue(TimeOfDayPicker.MinutesProperty)));
            }

            set
            {
                this.SetValue(TimeOfDayPicker.MinutesProperty, value);
            }
        }

        private string AmPmDisplay
        {
            get
            {
                return ((string)(this.GetValue(TimeOfDayPicker.AmPmDisplayProperty)));
            }

            set
            {
                this.SetValue(TimeOfDayPicker.AmPmDisplayProperty, value);
            }
        }

        public bool IsAfternoon
        {
            get
            {
                return ((bool)(this.GetValue(TimeOfDayPicker.IsAfternoonProperty)));
            }

            set
            {
                this.SetValue(TimeOfDayPicker.IsAfternoonProperty, value);
            }
        }

        protected System.Windows.Controls.TextBox HoursTextBox { get; set; }

        protected System.Windows.Controls.TextBox MinutesTextBox { get; set; }

        protected ButtonBase AmPmButton { get; set; }

        /// <summary>
        /// Looks up the three template parts and wires their input handlers. It then runs
        /// ValueChanged once so the fields show the current Value. The two class handlers apply to
        /// every TextBox and give select-all on focus and on the first click.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            HoursTextBox = this.GetTemplateChild<System.Windows.Controls.TextBox>("HoursTextBox", false);
            MinutesTextBox = this.GetTemplateChild<System.Windows.Controls.TextBox>("MinutesTextBox", false);
            AmPmButton = this.GetTemplateChild<System.Windows.Controls.Primitives.ButtonBase>("AmPmButton", false);
            this.HoursTextBox.PreviewKeyDown += new KeyEventHandler(HoursTextBox_PreviewKeyDown);
            this.HoursTextBox.PreviewMouseWheel += new MouseWheelEventHandler(HoursTextBox_PreviewMouseWheel);
            this.AmPmButton.Click += new RoutedEventHandler(AmPmButtonClick);
            EventManager.RegisterClassHandler(typeof(System.Windows.Controls.TextBox), TextBox.GotFocusEvent, new RoutedEventHandler(TextBox_GotFocus));
            EventManager.RegisterClassHandler(typeof(System.Windows.Controls.TextBox), TextBox.PreviewMouseDownEvent, new RoutedEventHandler(TextBox_PreviewMouseUp));
            ValueChanged();
        }

        /// <summary>
        /// Flips AM/PM and shifts Value by twelve hours to match, so 09:15 becomes 21:15 when
        /// IsAfternoon turns true. ValueChanged then re-derives Hours, Minutes and the AM/PM text
        /// from the shifted Value.
        /// </summary>
        private void AmPmButtonClick(object sender, RoutedEventArgs e)
        {
            IsAfternoon = !IsAfternoon;
            this.Value = this.Value.Add(TimeSpan.FromHours(IsAfternoon ? 12 : -12));
            ValueChanged();
        }

        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            var tb = sender as System.Windows.Controls.TextBox;
            if (tb == null)
                return;
            tb.SelectAll();
        }

        /// <summary>
        /// Registered for PreviewMouseDown. A press on an unfocused box focuses it and selects all
        /// its text, and marking the event handled stops the press from placing the caret and
        /// undoing the selection.
        /// </summary>
        private void TextBox_PreviewMouseUp(object sender, RoutedEventArgs e)
        {
            var textBox = sender as System.Windows.Controls.TextBox;
            if (textBox == null || textBox.IsFocused) return;
            textBox.Focus();
            textBox.SelectAll();
            e.Handled = true;
        }

        /// <summary>
        /// Up and Down step Hours by one and leave the key unhandled, and ValidateTime then
        /// corrects the result. Key.Oem1, the semicolon/colon key on a US layout, jumps to the
        /// minutes box and is handled so that no character is typed.
        /// </summary>
        private void HoursTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Up)
            {
                Hours++;
            }

            if (e.Key == System.Windows.Input.Key.Down)
            {
                Hours--;
            }

            if (e.Key == System.Windows.Input.Key.Oem1)
            {
                MinutesTextBox.Focus();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Any positive wheel delta adds an hour, and a zero or negative delta subtracts one.
        /// </summary>
        private void HoursTextBox_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (e.Delta > 0)
            {
                Hours++;
            }
            else
            {
                Hours--;
            }
        }

        private void ValueChanged()
        {
            _isUpdating = true;
            // In 24-hour mode the hour is kept within 0..23, and a negative hour becomes 23. In
            // 12-hour mode hour 0 or 12 shows as 12, and otherwise a PM time shows twelve less, so
            // 14 with IsAfternoon true shows 2.
            if (EnableTwentyFourHourMode)
                Hours = Value.Hours <= -1 ? 23 : Value.Hours >= 24 ? 0 : Math.Max(0, Math.Min(Value.Hours, 23));
            else
                Hours = Value.Hours == 0 || Value.Hours - 12 == 0 ? 12 : IsAfternoon ? Value.Hours - 12 : Value.Hours;
            Minutes = Value.Minutes;
            AmPmDisplay = IsAfternoon ? "PM" : "AM";
            _isUpdating = false;
        }

        private void ValidateTime()
        {
            if (_isUpdating) return;
            if (EnableTwentyFourHourMode)
            {
                // Hours clamp here rather than wrap, so stepping up from 23 gives 24, which is
                // pulled back to 23.
                Hours = Math.Max(0, Math.Min(23, Hours));
            }
            else
            {
                // Zero or negative hours, such as stepping down from 1, become 12 without changing
                // IsAfternoon.
                if (Hours <= 0)
                    Hours = 12;
                // Each block of twelve hours past 12 flips the half. For 13, 13 / 12 is 1, which
                // is odd, giving PM and hour 1. For 24, 24 / 12 is 2, which is even, giving AM and
                // hour 12, since 24 % 12 is 0.
                if (Hours > 12)
                {
                    IsAfternoon = Hours / 12 % 2 != 0;
                    Hours = Hours % 12 == 0 ? 12 : Hours % 12;
                }
            }

            if (Minutes < 0)
                Minutes = 0;
            if (Minutes > 59)
                Minutes = 59;
            // A PM hour gets 12 added, so 3 PM with 45 minutes gives 15:45. Value is written only
            // when it differs from the current time.
            var newValue = new TimeSpan(IsAfternoon ? Hours + 12 : Hours, Minutes, 0);
            AmPmDisplay = IsAfternoon ? "PM" : "AM";
            if (Value != newValue)
                Value = newValue;
        }

        /// <summary>
        /// Creates the properties through the factory inherited from StyledControl. Value's
        /// callback is ValueChanged and the Hours and Minutes callbacks are ValidateTime, which
        /// links the fields and Value in both directions.
        /// </summary>
        static TimeOfDayPicker()
        {
            TimeOfDayPicker.EnableTwentyFourHourModeProperty = StyledControl<TimeOfDayPicker>.Factory.CreateProperty<bool>(c => c.EnableTwentyFourHourMode);
            TimeOfDayPicker.ValueProperty = StyledControl<TimeOfDayPicker>.Factory.CreateProperty<System.TimeSpan>(c => c.Value, x => x.ValueChanged());
            TimeOfDayPicker.HoursProperty = StyledControl<TimeOfDayPicker>.Factory.CreateProperty<int>(c => c.Hours, x => x.ValidateTime());
            TimeOfDayPicker.MinutesProperty = StyledControl<TimeOfDayPicker>.Factory.CreateProperty<int>(c => c.Minutes, x => x.ValidateTime());
            TimeOfDayPicker.AmPmDisplayProperty = StyledControl<TimeOfDayPicker>.Factory.CreateProperty<string>(c => c.AmPmDisplay);
            TimeOfDayPicker.IsAfternoonProperty = StyledControl<TimeOfDayPicker>.Factory.CreateProperty<bool>(c => c.IsAfternoon);
        }
    }
}
