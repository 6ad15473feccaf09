/*
 * Path control whose template comes from the default style keyed by its own type.
 */
using System.Windows;


namespace PelbeNo.Windows.Controls.Paths
{
    public class Pencil : PathControl
    {
        static Pencil()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Pencil), new FrameworkPropertyMetadata(typeof(Pencil)));
        }
    }
}
