/*
 * Integer spinner control. After the template is applied, it finds the IncreaseButton and
 * DecreaseButton parts and wires their clicks to add or subtract one from Value. Value and
 * Placeholder are dependency properties, so bindings see each step.
 */
using System.Windows;
using System.Windows.Controls.Primitives;

namespace PelbeNo.Windows.Controls
{
    [TemplatePart(Name = "IncreaseButton", Type = typeof(ButtonBase))]
    [TemplatePart(Name = "DecreaseButton", Type = typeof(ButtonBase))]
    public class NumberAdjuster : StyledControl<NumberAdjuster>
    {
        public static readonly DependencyProperty ValueProperty = Factory
            .CreateProperty(c => c.Value);
        public static readonly DependencyProperty PlaceholderProperty = Factory
            .CreateProperty(c => c.Placeholder);

        public int Value
        {
            get { return (int)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public string Placeholder
        {
            get { return (string)GetValue(PlaceholderProperty); }
            set { SetValue(PlaceholderProperty, value); }
        }

        protected ButtonBase IncreaseButton { get; set; }
        protected ButtonBase DecreaseButton { get; set; }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Both named parts must be present in the template, because the results are used
            // without a null check. The click handlers are attached again on every template
            // application.
            IncreaseButton = GetTemplateChild<ButtonBase>("IncreaseButton", false);
            DecreaseButton = GetTemplateChild<ButtonBase>("DecreaseButton", false);
            IncreaseButton.Click += IncreaseButton_Click;
            DecreaseButton.Click += DecreasesButton_Click;
        }

        private void IncreaseButton_Click(object sender, RoutedEventArgs e)
        {
            // Each click changes Value by exactly one, so 5 becomes 6 here and 4 in the decrease
            // handler.
            Value += 1;
        }

        private void DecreasesButton_Click(object sender, RoutedEventArgs e)
        {
            Value -= 1;
        }
    }
}
