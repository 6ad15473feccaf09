/*
 * Adds an AccentBrush dependency property to an icon control and registers the type as its own
 * default style key, so a style for it is found.
 */
using System.Windows;
using System.Windows.Media;

namespace PelbeNo.Windows.Controls.Paths;

public class Letter : PathControl
{
    protected static readonly DependencyPropertyFactory<Letter> Factory = new DependencyPropertyFactory<Letter>();

    /// <summary>
    /// Defaults to Brushes.GreenYellow rather than the black or white used by the other icons'
    /// extra brushes.
    /// </summary>
    public static readonly DependencyProperty AccentBrushProperty = Factory.CreateProperty((Letter c) => c.AccentBrush, Brushes.GreenYellow);

    static Letter()
    {
        FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(Letter), new FrameworkPropertyMetadata(typeof(Letter)));
    }

    public Brush AccentBrush
    {
        get
        {
            return (Brush)GetValue(AccentBrushProperty);
        }
        set
        {
            SetValue(AccentBrushProperty, value);
        }
    }
}
