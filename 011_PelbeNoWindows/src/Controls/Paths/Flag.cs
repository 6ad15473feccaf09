/*
 * Adds a Text string and a TextForeground brush to an icon control, and registers the type as its
 * own default style key so that a style for it is found.
 */
using System.Windows;
using System.Windows.Media;

namespace PelbeNo.Windows.Controls.Paths;

public class Flag : PathControl
{
    protected static readonly DependencyPropertyFactory<Flag> Factory = new DependencyPropertyFactory<Flag>();

    /// <summary>
    /// No default value is passed for Text, unlike TextForeground, which defaults to white.
    /// </summary>
    public static readonly DependencyProperty TextProperty = Factory.CreateProperty((Flag c) => c.Text);

    public static readonly DependencyProperty TextForegroundProperty = Factory.CreateProperty((Flag c) => c.TextForeground, Brushes.White);

    static Flag()
    {
        FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(Flag), new FrameworkPropertyMetadata(typeof(Flag)));
    }

    /// <summary>
    /// Wraps TextProperty. The cast to string also accepts a null stored value.
    /// </summary>
    public string Text
    {
        get
        {
            return (string)GetValue(TextProperty);
        }
        set
        {
            SetValue(TextProperty, value);
        }
    }

    public Brush TextForeground
    {
        get
        {
            return (Brush)GetValue(TextForegroundProperty);
        }
        set
        {
            SetValue(TextForegroundProperty, value);
        }
    }
}
