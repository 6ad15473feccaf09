/*
 * A PathControl subtype that keys its default style to TraditionalTDMGameIcon.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class TraditionalTDMGameIcon : PathControl
    {
        static TraditionalTDMGameIcon()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TraditionalTDMGameIcon), new FrameworkPropertyMetadata(typeof(TraditionalTDMGameIcon)));
        }
    }
}
