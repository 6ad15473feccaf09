namespace PelbeNo.Windows.Controls.Paths;

public class BulletProgressBar : StyledControl<BulletProgressBar>
{
    public static readonly System.Windows.DependencyProperty BaseStrokeThicknessProperty = Factory.CreateProperty(c => c.BaseStrokeThickness, 3d);
    public static readonly System.Windows.DependencyProperty BodyOpacityMaskProperty = Factory.CreateProperty(c => c.BodyOpacityMask, (System.Windows.Media.Brush)System.Windows.Media.Brushes.Black);
    public static readonly System.Windows.DependencyProperty BodyStrokeThicknessProperty = Factory.CreateProperty(c => c.BodyStrokeThickness, 3d);
    public static readonly System.Windows.DependencyProperty CalculatedPercentageProperty = Factory.CreateProperty(c => c.CalculatedPercentage);
    public static readonly System.Windows.DependencyProperty CurrentValueProperty = Factory.CreateProperty(c => c.CurrentValue, c => c.UpdatePercentage());
    public static readonly System.Windows.DependencyProperty MaximumValueProperty = Factory.CreateProperty(c => c.MaximumValue, c => c.UpdatePercentage());
    public static readonly System.Windows.DependencyProperty MinimumValueProperty = Factory.CreateProperty(c => c.MinimumValue, c => c.UpdatePercentage());
    public static readonly System.Windows.DependencyProperty ProgressBarFillColorProperty = Factory.CreateProperty(c => c.ProgressBarFillColor);
    public static readonly System.Windows.DependencyProperty ShellBaseFillProperty = Factory.CreateProperty(c => c.ShellBaseFill, (System.Windows.Media.Brush)System.Windows.Media.Brushes.Black);

    public double BaseStrokeThickness
    {
        get => (double)GetValue(BaseStrokeThicknessProperty);
        set => SetValue(BaseStrokeThicknessProperty, value);
    }

    public System.Windows.Media.Brush BodyOpacityMask
    {
        get => (System.Windows.Media.Brush)GetValue(BodyOpacityMaskProperty);
        set => SetValue(BodyOpacityMaskProperty, value);
    }

    public double BodyStrokeThickness
    {
        get => (double)GetValue(BodyStrokeThicknessProperty);
        set => SetValue(BodyStrokeThicknessProperty, value);
    }

    public double CalculatedPercentage
    {
        get => (double)GetValue(CalculatedPercentageProperty);
        set => SetValue(CalculatedPercentageProperty, value);
    }

    public double CurrentValue
    {
        get => (double)GetValue(CurrentValueProperty);
        set => SetValue(CurrentValueProperty, value);
    }

    public double MaximumValue
    {
        get => (double)GetValue(MaximumValueProperty);
        set => SetValue(MaximumValueProperty, value);
    }

    public double MinimumValue
    {
        get => (double)GetValue(MinimumValueProperty);
        set => SetValue(MinimumValueProperty, value);
    }

    public System.Windows.Media.Color ProgressBarFillColor
    {
        get => (System.Windows.Media.Color)GetValue(ProgressBarFillColorProperty);
        set => SetValue(ProgressBarFillColorProperty, value);
    }

    public System.Windows.Media.Brush ShellBaseFill
    {
        get => (System.Windows.Media.Brush)GetValue(ShellBaseFillProperty);
        set => SetValue(ShellBaseFillProperty, value);
    }

    private void UpdatePercentage()
    {
        double range = MaximumValue - MinimumValue;
        double offset = CurrentValue - MinimumValue;
        CalculatedPercentage = System.Math.Min(System.Math.Max(0d, offset / range), 1d);
    }
}
