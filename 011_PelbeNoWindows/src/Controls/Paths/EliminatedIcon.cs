/*
 * Registers EliminatedIcon as its own default style key, so a style keyed by this type applies.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths;

public class EliminatedIcon : PathControl
{
    static EliminatedIcon()
    {
        FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(EliminatedIcon), new FrameworkPropertyMetadata(typeof(EliminatedIcon)));
    }
}
