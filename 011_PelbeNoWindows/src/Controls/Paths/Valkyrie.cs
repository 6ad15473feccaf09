using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    /// <summary>
    /// Overrides the default style key so WPF applies the style keyed to Valkyrie.
    /// </summary>
    public class Valkyrie : PathControl
    {
        static Valkyrie()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Valkyrie), new FrameworkPropertyMetadata(typeof(Valkyrie)));
        }
    }
}
