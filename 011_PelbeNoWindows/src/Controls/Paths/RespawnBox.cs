/*
 * A PathControl subtype that only sets its default style key to RespawnBox.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class RespawnBox : PathControl
    {
        static RespawnBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RespawnBox), new FrameworkPropertyMetadata(typeof(RespawnBox)));
        }
    }
}
