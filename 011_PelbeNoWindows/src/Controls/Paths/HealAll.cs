using System.Windows;
using System.Windows.Media;

namespace PelbeNo.Windows.Controls.Paths;

/// <summary>
/// Gives an icon control a second brush, AlternateFill, defaulting to black, and registers the type
/// as its own default style key.
/// </summary>
public class HealAll : PathControl
{
    protected static readonly DependencyPropertyFactory<HealAll> Factory = new DependencyPropertyFactory<HealAll>();

    /// <summary>
    /// Has the same name and default as HealTeam's property, but the two are registered separately,
    /// one per owning type.
    /// </summary>
    public static readonly DependencyProperty AlternateFillProperty = Factory.CreateProperty((HealAll c) => c.AlternateFill, Brushes.Black);

    static HealAll()
    {
        FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(HealAll), new FrameworkPropertyMetadata(typeof(HealAll)));
    }

    public Brush AlternateFill
    {
        get
        {
            return (Brush)GetValue(AlternateFillProperty);
        }
        set
        {
            SetValue(AlternateFillProperty, value);
        }
    }
}
