/*
 * Registers TimeRotate as its default style key, so its look comes from that style.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class TimeRotate : PathControl
    {
        static TimeRotate()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TimeRotate), new FrameworkPropertyMetadata(typeof(TimeRotate)));
        }
    }
}
