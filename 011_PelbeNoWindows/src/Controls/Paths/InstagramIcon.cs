/*
 * Registers InstagramIcon as its own default style key, so a style keyed by it applies.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths;

public class InstagramIcon : PathControl
{
    static InstagramIcon()
    {
        FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(InstagramIcon), new FrameworkPropertyMetadata(typeof(InstagramIcon)));
    }
}
