using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    /// <summary>
    /// Overrides the default style key so WPF applies the style keyed to TwoPages.
    /// </summary>
    public class TwoPages : PathControl
    {
        static TwoPages()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TwoPages), new FrameworkPropertyMetadata(typeof(TwoPages)));
        }
    }
}
