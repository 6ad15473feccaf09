/*
 * Path icon control with PathControl's fill and hover behavior, styled by its own default style.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class Alamo : PathControl
    {
        static Alamo()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Alamo), new FrameworkPropertyMetadata(typeof(Alamo)));
        }
    }
}
