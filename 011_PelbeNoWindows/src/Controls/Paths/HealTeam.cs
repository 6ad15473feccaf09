/*
 * Adds an AlternateFill brush, black by default, to an icon control and makes the type its own
 * default style key.
 */
using System.Windows;
using System.Windows.Media;

namespace PelbeNo.Windows.Controls.Paths;

public class HealTeam : PathControl
{
    protected static readonly DependencyPropertyFactory<HealTeam> Factory = new DependencyPropertyFactory<HealTeam>();

    /// <summary>
    /// Mirrors HealAll's property of the same name, but is registered on HealTeam, so styles for
    /// one type do not set the other.
    /// </summary>
    public static readonly DependencyProperty AlternateFillProperty = Factory.CreateProperty((HealTeam c) => c.AlternateFill, Brushes.Black);

    static HealTeam()
    {
        FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(HealTeam), new FrameworkPropertyMetadata(typeof(HealTeam)));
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
