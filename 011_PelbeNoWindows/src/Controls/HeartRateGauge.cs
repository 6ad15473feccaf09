/*
 * Shows heart rates on a fixed 50 to 250 scale. The current rate becomes CalculatedPercentage for
 * the template to use. The minimum and maximum rates slide two pointer polygons across the gauge
 * by shifting their margins in proportion to the container's width. OnApplyTemplate captures the
 * template parts and the pointers' original margins, and every pointer update offsets from those
 * saved margins, so moves do not accumulate. Resizing repositions both pointers because the offset
 * depends on the container's actual width.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;

namespace PelbeNo.Windows.Controls;

[TemplatePart(Name = "PART_MinPointer", Type = typeof(Polygon))]
[TemplatePart(Name = "PART_MaxPointer", Type = typeof(Polygon))]
[TemplatePart(Name = "PART_GaugeContainer", Type = typeof(Grid))]
public class HeartRateGauge : StyledControl<HeartRateGauge>
{
    private const int DefaultMaximumHeartRate = 250;
    private const int DefaultMinimumHeartRate = 50;
    private const int TotalDefaultHeartRateRange = DefaultMaximumHeartRate - DefaultMinimumHeartRate;

    public static readonly DependencyProperty CalculatedPercentageProperty =
        Factory.CreateProperty(c => c.CalculatedPercentage);

    public static readonly DependencyProperty CurrentHeartRateProperty =
        Factory.CreateProperty(c => c.CurrentHeartRate, c => c.UpdateCalculatedPercentage());

    public static readonly DependencyProperty CurrentMinimumHeartRateProperty =
        Factory.CreateProperty(c => c.CurrentMinimumHeartRate, c => c.UpdateMinPointer());

    public static readonly DependencyProperty CurrentMaximumHeartRateProperty =
        Factory.CreateProperty(
            c => c.CurrentMaximumHeartRate, c => c.UpdateMaxPointer());

    private Polygon _minimumPointer;
    private Polygon _maximumPointer;
    private Grid _gaugeContainer;
    private Thickness _minimumPointerThickness;
    private Thickness _maximumPointerThickness;

    public HeartRateGauge()
    {
        SizeChanged += HeartRateGauge_SizeChanged;
    }

    public double CalculatedPercentage
    {
        get => (double)GetValue(CalculatedPercentageProperty);
        set => SetValue(CalculatedPercentageProperty, value);
    }

    public short CurrentHeartRate
    {
        get => (short)GetValue(CurrentHeartRateProperty);
        set => SetValue(CurrentHeartRateProperty, value);
    }

    public short CurrentMaximumHeartRate
    {
        get => (short)GetValue(CurrentMaximumHeartRateProperty);
        set => SetValue(CurrentMaximumHeartRateProperty, value);
    }

    public short CurrentMinimumHeartRate
    {
        get => (short)GetValue(CurrentMinimumHeartRateProperty);
        set => SetValue(CurrentMinimumHeartRateProperty, value);
    }

    public override void OnApplyTemplate()
    {
        _minimumPointer = GetTemplateChild<Polygon>("PART_MinPointer", false);
        // Baseline margin; every update of the minimum pointer is computed from this value, not
        // from the current margin.
        _minimumPointerThickness = _minimumPointer.Margin;

        _maximumPointer = GetTemplateChild<Polygon>("PART_MaxPointer", false);
        // Baseline margin for the maximum pointer, used the same way as the minimum pointer's.
        _maximumPointerThickness = _maximumPointer.Margin;

        _gaugeContainer = GetTemplateChild<Grid>("PART_GaugeContainer", false);
        base.OnApplyTemplate();
    }

    private void HeartRateGauge_SizeChanged(object sender, SizeChangedEventArgs e)
    {
        UpdateMinPointer();
        UpdateMaxPointer();
    }

    private void UpdateCalculatedPercentage()
    {
        CalculatedPercentage = CalculateHeartRatePercent(CurrentHeartRate);
    }

    private void UpdateMaxPointer()
    {
        var offset = CalculateHeartRateOffset(CurrentMaximumHeartRate);
        _maximumPointer.Margin = AdjustThickness(_maximumPointerThickness, offset);
    }

    private void UpdateMinPointer()
    {
        var offset = CalculateHeartRateOffset(CurrentMinimumHeartRate);
        _minimumPointer.Margin = AdjustThickness(_minimumPointerThickness, offset);
    }

    /// <summary>
    /// Turns a rate into a horizontal distance: at 150 the fraction is 0.5, so a container 400 wide
    /// gives an offset of 200.
    /// </summary>
    private double CalculateHeartRateOffset(short heartRate)
    {
        return CalculateHeartRatePercent(heartRate) * _gaugeContainer.ActualWidth;
    }

    private static double CalculateHeartRatePercent(short heartRate)
    {
        // (150 - 50) / 200 = 0.5. Rates below 50 clamp to 0, but there is no upper clamp, so 300
        // gives 1.25.
        return Math.Max(0, heartRate - DefaultMinimumHeartRate) / (double)TotalDefaultHeartRateRange;
    }

    /// <summary>
    /// Adds the offset to the left margin and subtracts it from the right, which moves the element
    /// right by the offset while the sum of the two margins stays the same.
    /// </summary>
    private static Thickness AdjustThickness(Thickness thickness, double offset)
    {
        return new Thickness(thickness.Left + offset, thickness.Top,
            thickness.Right - offset, thickness.Bottom);
    }
}
