/*
 * Keeps CalculatedPercentage as CurrentValue's position between MinimumValue and MaximumValue,
 * clamped to the range 0 through 1, and exposes three brushes for the control's template to paint
 * with. UpdatePercentage is passed to the factory alongside each of the three value properties and
 * is the hook that recomputes the fraction.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace PelbeNo.Windows.Controls;

public class InmateProgressBar : StyledControl<InmateProgressBar>
{
    public static readonly DependencyProperty MinimumValueProperty =
        Factory.CreateProperty(c => c.MinimumValue, c => c.UpdatePercentage());

    public static readonly DependencyProperty MaximumValueProperty =
        Factory.CreateProperty(c => c.MaximumValue, c => c.UpdatePercentage());

    public static readonly DependencyProperty CurrentValueProperty =
        Factory.CreateProperty(c => c.CurrentValue, c => c.UpdatePercentage());

    public static readonly DependencyProperty CalculatedPercentageProperty =
        Factory.CreateProperty(c => c.CalculatedPercentage);

    public static readonly DependencyProperty ProgressBarFillProperty =
        Factory.CreateProperty(c => c.ProgressBarFill);

    public static readonly DependencyProperty ProgressBarBackgroundProperty =
        Factory.CreateProperty(c => c.ProgressBarBackground);

    public static readonly DependencyProperty ChainFillProperty = Factory.CreateProperty(c => c.ChainFill);

    public double MinimumValue
    {
        get => (double)GetValue(MinimumValueProperty);
        set => SetValue(MinimumValueProperty, value);
    }

    public double MaximumValue
    {
        get => (double)GetValue(MaximumValueProperty);
        set => SetValue(MaximumValueProperty, value);
    }

    public double CurrentValue
    {
        get => (double)GetValue(CurrentValueProperty);
        set => SetValue(CurrentValueProperty, value);
    }

    public double CalculatedPercentage
    {
        get => (double)GetValue(CalculatedPercentageProperty);
        set => SetValue(CalculatedPercentageProperty, value);
    }

    public Brush ProgressBarFill
    {
        get => (Brush)GetValue(ProgressBarFillProperty);
        set => SetValue(ProgressBarFillProperty, value);
    }

    public Brush ProgressBarBackground
    {
        get => (Brush)GetValue(ProgressBarBackgroundProperty);
        set => SetValue(ProgressBarBackgroundProperty, value);
    }

    public Brush ChainFill
    {
        get => (Brush)GetValue(ChainFillProperty);
        set => SetValue(ChainFillProperty, value);
    }
    
    private void UpdatePercentage()
    {
        // Both values are shifted so that the minimum becomes zero before the division.
        var totalValue = MaximumValue - MinimumValue;
        var currentValue = CurrentValue - MinimumValue;
        // Example: with minimum 10 and maximum 110, a current value of 35 gives 25 / 100 = 0.25. A
        // current value of 150 gives 1.4, which is clamped to 1, and a current value of 5 gives a
        // negative fraction, which is clamped to 0.
        CalculatedPercentage = Math.Min(Math.Max(0, currentValue / totalValue), 1);
    }
}
