/*
 * Edits a duration as separate hours, minutes and seconds fields that buttons, arrow keys, Page
 * Up/Down and the mouse wheel step. Each field write runs ValidateTime, which clamps negatives
 * only at zero and builds a TimeSpan from the three fields, so the TimeSpan constructor carries or
 * borrows across units. The resulting Value change runs ValueChanged. ValueChanged copies the
 * normalized components back into the fields under _isUpdating, so those writes do not rebuild
 * Value again.
 */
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
    
    [System.Windows.TemplatePartAttribute(Name="SecondsTextBox", Type=typeof(System.Windows.Controls.TextBox))]
    
    [System.Windows.TemplatePartAttribute(Name="IncreaseTimeButton", Type=typeof(System.Windows.Controls.Primitives.ButtonBase))]
    
    [System.Windows.TemplatePartAttribute(Name="DecreaseTimeButton", Type=typeof(System.Windows.Controls.Primitives.ButtonBase))]
    public class TimePicker : StyledControl<TimePicker>
    {
        
        public static readonly System.Windows.DependencyProperty HoursProperty;

        public static readonly System.Windows.DependencyProperty MinutesProperty;

        public static readonly System.Windows.DependencyProperty SecondsProperty;

        public static readonly System.Windows.DependencyProperty ValueProperty;

        /// <summary>
        /// Set only during ValueChanged, and checked by ValidateTime's early return.
        /// </summary>
        private bool _isUpdating;

        public int Hours
        {
            get
            {
                return ((int)(this.GetValue(TimePicker.HoursProperty)));
            }
            set
            {
                this.SetValue(TimePicker.HoursProperty, value);
            }
        }

        public int Minutes
        {
            get
            {
                return ((int)(this.GetValue(TimePicker.MinutesProperty)));
            }
            set
            {
                this.SetValue(TimePicker.MinutesProperty, value);
            }
        }

        public int Seconds
        {
            get
            {
                return ((int)(this.GetValue(TimePicker.SecondsProperty)));
            }
            set
            {
                this.SetValue(TimePicker.SecondsProperty, value);
            }
        }

        public System.TimeSpan Value
        {
            get
            {
                return ((System.TimeSpan)(this.GetValue(TimePicker.ValueProperty)));
            }
            set
            {
                this.SetValue(TimePicker.ValueProperty, value);
            }
        }

        protected ButtonBase DecreaseTimeButton { get; set; }

        protected System.Windows.Controls.TextBox HoursTextBox { get; set; }

        protected ButtonBase IncreaseTimeButton { get; set; }

        protected System.Windows.Controls.TextBox MinutesTextBox { get; set; }

        protected System.Windows.Controls.TextBox SecondsTextBox { get; set; }

        /// <summary>
        /// Copies Value's hour, minute and second components into the fields. Without the flag,
        /// writing Hours first would run ValidateTime with the old Minutes and Seconds and
        /// overwrite Value before the other two were copied.
        /// </summary>
        private void ValueChanged()
        {
            _isUpdating = true;
            Hours = Value.Hours;
            Minutes = Value.Minutes;
            Seconds = Value.Seconds;
            _isUpdating = false;
        }

        /// <summary>
        /// Looks up five template parts and wires the step buttons, the key and wheel handlers for
        /// each field, and the select-all TextBox class handlers.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            HoursTextBox = this.GetTemplateChild<System.Windows.Controls.TextBox>("HoursTextBox", false);
            MinutesTextBox = this.GetTemplateChild<System.Windows.Controls.TextBox>("MinutesTextBox", false);
            SecondsTextBox = this.GetTemplateChild<System.Windows.Controls.TextBox>("SecondsTextBox", false);
            IncreaseTimeButton = this.GetTemplateChild<System.Windows.Controls.Primitives.ButtonBase>("IncreaseTimeButton", false);
            DecreaseTimeButton = this.GetTemplateChild<System.Windows.Controls.Primitives.ButtonBase>("DecreaseTimeButton", false);
            IncreaseTimeButton.Click += new RoutedEventHandler(IncreaseTimeButton_Click);
            this.DecreaseTimeButton.Click += new RoutedEventHandler(DecreaseTimeButtonOnClick);
            this.HoursTextBox.PreviewKeyDown += new KeyEventHandler(HoursTextBox_PreviewKeyDown);
            this.MinutesTextBox.PreviewKeyDown += new KeyEventHandler(MinutesTextBox_PreviewKeyDown);
            this.SecondsTextBox.PreviewKeyDown += new KeyEventHandler(SecondsTextBox_PreviewKeyDown);
            this.HoursTextBox.PreviewMouseWheel += new MouseWheelEventHandler(HoursTextBox_PreviewMouseWheel);
            this.MinutesTextBox.PreviewMouseWheel += new MouseWheelEventHandler(MinutesTextBox_PreviewMouseWheel);
            this.SecondsTextBox.PreviewMouseWheel += new MouseWheelEventHandler(SecondsTextBox_PreviewMouseWheel);
            EventManager.RegisterClassHandler(typeof(System.Windows.Controls.TextBox), TextBox.GotFocusEvent, new RoutedEventHandler(TextBox_GotFocus));
            EventManager.RegisterClassHandler(typeof(System.Windows.Controls.TextBox), TextBox.PreviewMouseDownEvent, new RoutedEventHandler(TextBox_PreviewMouseUp));
        }

        /// <summary>
        /// Both buttons step only the seconds field, and ValidateTime supplies the borrow. For
        /// example, 0:01:00 minus one gives Seconds -1, which is not clamped because Minutes is 1,
        /// and TimeSpan(0, 1, -1) is 0:00:59.
        /// </summary>
        private void DecreaseTimeButtonOnClick(object sender, RoutedEventArgs routedEventArgs)
        {
            Seconds--;
        }

        /// <summary>
        /// Up and Down step by one and stay unhandled. Page Up (Key.Prior) and Page Down (Key.Next)
        /// step by ten and are handled. Key.Oem1, the semicolon/colon key on a US layout, moves
        /// focus to the minutes box. The minutes and seconds handlers follow the same pattern.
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

            if (e.Key == System.Windows.Input.Key.Prior)
            {
                Hours = Hours + 10;
                e.Handled = true;
            }

            if (e.Key == System.Windows.Input.Key.Next)
            {
                Hours = Hours - 10;
                e.Handled = true;
            }

            if (e.Key == System.Windows.Input.Key.Oem1)
            {
                MinutesTextBox.Focus();
                e.Handled = true;
            }
        }

        /// <summary>
        /// A positive delta steps up, and a zero or negative delta steps down. The other two wheel
        /// handlers do the same for their own fields.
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

        /// <summary>
        /// Adding a second past 59 carries into the minutes: 0:00:59 gives Seconds 60, and
        /// TimeSpan(0, 0, 60) is 0:01:00.
        /// </summary>
        private void IncreaseTimeButton_Click(object sender, RoutedEventArgs e)
        {
            Seconds++;
        }

        private void MinutesTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Up)
            {
                Minutes++;
            }

            if (e.Key == System.Windows.Input.Key.Down)
            {
                Minutes--;
            }

            if (e.Key == System.Windows.Input.Key.Prior)
            {
                Minutes = Minutes + 10;
                e.Handled = true;
            }

            if (e.Key == System.Windows.Input.Key.Next)
            {
                Minutes = Minutes - 10;
                e.Handled = true;
            }

            // Moves focus on to the seconds box, the next field.
            if (e.Key == System.Windows.Input.Key.Oem1)
            {
                SecondsTextBox.Focus();
                e.Handled = true;
            }
        }

        private void MinutesTextBox_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (e.Delta > 0)
            {
                Minutes++;
            }
            else
            {
                Minutes--;
            }
        }

        private void SecondsTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Up)
            {
                Seconds++;
            }

            if (e.Key == System.Windows.Input.Key.Down)
            {
                Seconds--;
            }

            if (e.Key == System.Windows.Input.Key.Prior)
            {
                Seconds = Seconds + 10;
                e.Handled = true;
            }

            if (e.Key == System.Windows.Input.Key.Next)
            {
                Seconds = Seconds - 10;
                e.Handled = true;
            }

            // The separator key is swallowed here, since seconds is the last field and there is no
            // box to move to.
            if (e.Key == System.Windows.Input.Key.Oem1)
            {
                e.Handled = true;
            }
        }

        private void SecondsTextBox_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (e.Delta > 0)
            {
                Seconds++;
            }
            else
            {
                Seconds--;
            }
        }

        /// <summary>
        /// Selects the whole text on focus so that typing replaces the field.
        /// </summary>
        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            var tb = sender as System.Windows.Controls.TextBox;
            if (tb == null)
                return;
            tb.SelectAll();
        }

        /// <summary>
        /// Registered for PreviewMouseDown. A press on an unfocused box focuses it and selects all
        /// its text, and handling the event stops the press from placing the caret. Presses on a
        /// box that already has focus pass through.
        /// </summary>
        private void TextBox_PreviewMouseUp(object sender, RoutedEventArgs e)
        {
            var textBox = sender as System.Windows.Controls.TextBox;
            if (textBox == null || textBox.IsFocused)
                return;
            textBox.Focus();
            textBox.SelectAll();
            e.Handled = true;
        }

        /// <summary>
        /// Negatives are clamped only where no larger unit can lend. Hours below 0 becomes 0,
        /// Minutes below 0 is clamped only when Hours is 0, and Seconds below 0 only when both are
        /// 0. Any other negative or overflowing field goes to the TimeSpan constructor, which
        /// normalizes it, so Hours 2 with Minutes -10 gives 1:50:00.
        /// </summary>
        private void ValidateTime()
        {
            if (_isUpdating) return;
            if (Hours < 0)
                Hours = 0;
            if (Minutes < 0 && Hours <= 0)
                Minutes = 0;
            if (Seconds < 0 && Minutes == 0 && Hours == 0)
                Seconds = 0;
            var newValue = new System.TimeSpan(Hours, Minutes, Seconds);
            // Value is written only when it changes. The fields that ValueChanged writes back,
            // such as Minutes 50 in place of -10, return early through _isUpdating.
            if (Value != newValue)
            {
                Value = newValue;
            }
        }

        /// <summary>
        /// Hours, Minutes and Seconds get ValidateTime as their callback and Value gets
        /// ValueChanged, which sets up the two-way link between the fields and Value.
        /// </summary>
        static TimePicker()
        {
            TimePicker.HoursProperty = StyledControl<TimePicker>.Factory.CreateProperty<int>(c => c.Hours, x => x.ValidateTime());
            TimePicker.MinutesProperty = StyledControl<TimePicker>.Factory.CreateProperty<int>(c => c.Minutes, x => x.ValidateTime());
            TimePicker.SecondsProperty = StyledControl<TimePicker>.Factory.CreateProperty<int>(c => c.Seconds, x => x.ValidateTime());
            TimePicker.ValueProperty = StyledControl<TimePicker>.Factory.CreateProperty<System.TimeSpan>(c => c.Value, x => x.ValueChanged());
        }
    }
}
