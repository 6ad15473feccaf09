/*
 * A PathControl subtype whose static constructor keys its default style to Ping.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class Ping : PathControl
    {
        static Ping()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Ping), new FrameworkPropertyMetadata(typeof(Ping)));
        }
    }
}
