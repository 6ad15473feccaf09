/*
 * A standard Button whose static constructor makes WPF use the default style keyed to TrashButton.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls
{
    public class TrashButton : System.Windows.Controls.Button
    {
        static TrashButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TrashButton), new FrameworkPropertyMetadata(typeof(TrashButton)));
        }
    }
}
