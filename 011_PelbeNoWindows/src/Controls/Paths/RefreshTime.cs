/*
 * Registers RefreshTime as its default style key, so its look comes from that style.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class RefreshTime : PathControl
    {
        static RefreshTime()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RefreshTime), new FrameworkPropertyMetadata(typeof(RefreshTime)));
        }
    }
}
