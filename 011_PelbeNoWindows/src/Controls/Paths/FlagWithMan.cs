/*
 * Declares the same Text and TextForeground pair as Flag, with its own factory and default style
 * key. The two declarations are independent, so a change to one leaves the other as it is.
 */
using System.Windows;
using System.Windows.Media;

namespace PelbeNo.Windows.Controls.Paths;

public class FlagWithMan : PathControl
{
    protected static readonly DependencyPropertyFactory<FlagWithMan> Factory = new DependencyPropertyFactory<FlagWithMan>();

    /// <summary>
    /// Text gets no explicit default from the factory. TextForeground below defaults to a white
    /// brush.
    /// </summary>
    public static readonly DependencyProperty TextProperty = Factory.CreateProperty((FlagWithMan c) => c.Text);

    public static readonly DependencyProperty TextForegroundProperty = Factory.CreateProperty((FlagWithMan c) => c.TextForeground, Brushes.White);

    static FlagWithMan()
    {
        FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(FlagWithMan), new FrameworkPropertyMetadata(typeof(FlagWithMan)));
    }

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
