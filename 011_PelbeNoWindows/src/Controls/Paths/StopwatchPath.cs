/*
 * Path control whose appearance comes from the default style registered for this exact type.
 */
using System.Windows;


namespace PelbeNo.Windows.Controls.Paths
{
    public class StopwatchPath : PathControl
    {
        static StopwatchPath()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(StopwatchPath), new FrameworkPropertyMetadata(typeof(StopwatchPath)));
        }
    }
}
