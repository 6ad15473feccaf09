/*
 * Makes Envelope its own default style key, so WPF looks up a style for this type.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths;

public class Envelope : PathControl
{
    static Envelope()
    {
        FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(Envelope), new FrameworkPropertyMetadata(typeof(Envelope)));
    }
}
