/*
 * Path icon control drawn with PathControl's brushes and its own default style.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class Checkmark : PathControl
    {
        static Checkmark()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Checkmark), new FrameworkPropertyMetadata(typeof(Checkmark)));
        }
    }
}
