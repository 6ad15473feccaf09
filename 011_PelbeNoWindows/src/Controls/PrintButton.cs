/*
 * Button subclass whose static constructor points the default style key at PrintButton, so WPF
 * uses the theme style keyed by this type.
 */
using System.Windows;
using System.Windows.Controls;

namespace PelbeNo.Windows.Controls
{
    public class PrintButton : Button
    {
        static PrintButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(PrintButton), new FrameworkPropertyMetadata(typeof(PrintButton)));
        }
    }
}
