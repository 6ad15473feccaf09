/*
 * Exposes the settings of a progress display as dependency properties and derives a clamped
 * fraction from a value range. CurrentValue, MinimumValue and MaximumValue are each registered
 * with a callback into UpdatePercentage, which writes its result to CalculatedPercentage. The
 * remaining properties only describe appearance. Every property is created through the Factory
 * inherited from StyledControl and keyed by a lambda that selects its CLR wrapper.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace PelbeNo.Windows.Controls.Paths;

public class DominationTubeProgressBar : StyledControl<DominationTubeProgressBar>
{
    /// <summary>
    /// Only this property, BodyStrokeThickness (3.0), BodyOpacityMask and ShellBaseFill
    /// (Brushes.Black) pass a value to the factory besides the selector.
    /// </summary>
    public static readonly DependencyProperty BaseStrokeThicknessProperty = StyledControl<DominationTubeProgressBar>.Factory.CreateProperty<double>((DominationTubeProgressBar c) => c.BaseStrokeThickness, 3.0);
    public static readonly DependencyProperty BodyOpacityMaskProperty = StyledControl<DominationTubeProgressBar>.Factory.CreateProperty((DominationTubeProgressBar c) => c.BodyOpacityMask, Brushes.Black);

    public static readonly DependencyProperty BodyStrokeThicknessProperty = StyledControl<DominationTubeProgressBar>.Factory.CreateProperty<double>((DominationTubeProgressBar c) => c.BodyStrokeThickness, 3.0);

    /// <summary>
    /// Holds a fraction from 0.0 to 1.0, not 0 to 100. Its setter is public, but the next
    /// UpdatePercentage call overwrites anything set directly.
    /// </summary>
    public static readonly DependencyProperty CalculatedPercentageProperty = StyledControl<DominationTubeProgressBar>.Factory.CreateProperty((DominationTubeProgressBar c) => c.CalculatedPercentage);

    /// <summary>
    /// The second lambda calls UpdatePercentage, and Minimum and Maximum pass the same one.
    /// Whichever of the three triggers it, the fraction is recomputed from all three current
    /// values.
    /// </summary>
    public static readonly DependencyProperty CurrentValueProperty = StyledControl<DominationTubeProgressBar>.Factory.CreateProperty((DominationTubeProgressBar c) => c.CurrentValue, (DominationTubeProgressBar c) => c.UpdatePercentage());

    public static readonly DependencyProperty MaximumValueProperty = StyledControl<DominationTubeProgressBar>.Factory.CreateProperty((DominationTubeProgressBar c) => c.MaximumValue, (DominationTubeProgressBar c) => c.UpdatePercentage());

    public static readonly DependencyProperty MinimumValueProperty = StyledControl<DominationTubeProgressBar>.Factory.CreateProperty((DominationTubeProgressBar c) => c.MinimumValue, (DominationTubeProgressBar c) => c.UpdatePercentage());

    public static readonly DependencyProperty ProgressBarFillColorProperty = StyledControl<DominationTubeProgressBar>.Factory.CreateProperty((DominationTubeProgressBar c) => c.ProgressBarFillColor);

    public static readonly DependencyProperty ShellBaseFillProperty = StyledControl<DominationTubeProgressBar>.Factory.CreateProperty((DominationTubeProgressBar c) => c.ShellBaseFill, Brushes.Black);

    public static readonly DependencyProperty ShowTwoThirdsMarkProperty = StyledControl<DominationTubeProgressBar>.Factory.CreateProperty((DominationTubeProgressBar c) => c.ShowTwoThirdsMark);

    public double BaseStrokeThickness
    {
        get
        {
            return (double)GetValue(BaseStrokeThicknessProperty);
        }
        set
        {
            SetValue(BaseStrokeThicknessProperty, value);
        }
    }

    public Brush BodyOpacityMask
    {
        get
        {
            return (Brush)GetValue(BodyOpacityMaskProperty);
        }
        set
        {
            SetValue(BodyOpacityMaskProperty, value);
        }
    }

    public double BodyStrokeThickness
    {
        get
        {
            return (double)GetValue(BodyStrokeThicknessProperty);
        }
        set
        {
            SetValue(BodyStrokeThicknessProperty, value);
        }
    }

    public double CalculatedPercentage
    {
        get
        {
            return (double)GetValue(CalculatedPercentageProperty);
        }
        set
        {
            SetValue(CalculatedPercentageProperty, value);
        }
    }

    public double CurrentValue
    {
        get
        {
            return (double)GetValue(CurrentValueProperty);
        }
        set
        {
            SetValue(CurrentValueProperty, value);
        }
    }

    public double MaximumValue
    {
        get
        {
            return (double)GetValue(MaximumValueProperty);
        }
        set
        {
            SetValue(MaximumValueProperty, value);
        }
    }

    public double MinimumValue
    {
        get
        {
            return (double)GetValue(MinimumValueProperty);
        }
        set
        {
            SetValue(MinimumValueProperty, value);
        }
    }

    public Color ProgressBarFillColor
    {
        get
        {
            return (Color)GetValue(ProgressBarFillColorProperty);
        }
        set
        {
            SetValue(ProgressBarFillColorProperty, value);
        }
    }

    public Brush ShellBaseFill
    {
        get
        {
            return (Brush)GetValue(ShellBaseFillProperty);
        }
        set
        {
            SetValue(ShellBaseFillProperty, value);
        }
    }

    public bool ShowTwoThirdsMark
    {
        get
        {
            return (bool)GetValue(ShowTwoThirdsMarkProperty);
        }
        set
        {
            SetValue(ShowTwoThirdsMarkProperty, value);
        }
    }

    /// <summary>
    /// Reads all three range values on every call, so the final fraction does not depend on the
    /// order in which they were set.
    /// </summary>
    private void UpdatePercentage()
    {
        double val = MaximumValue - MinimumValue;
        double val2 = CurrentValue - MinimumValue;
        // With Minimum 20 and Maximum 120 the range is 100. Current 45 gives 25/100 = 0.25,
        // Current 150 gives 1.3, cut to 1.0, and Current 10 gives -0.1, raised to 0.0. If Maximum
        // equals Minimum the division is by zero: the result is an infinity that clamps to 1.0 or
        // 0.0, or NaN when Current also equals Minimum, which Math.Max and Math.Min pass through.
        CalculatedPercentage = Math.Min(Math.Max(0.0, val2 / val), 1.0);
    }
}
