/*
 * Registers TraditionalTestGameIcon as its own default style key, so it is styled apart from
 * PathControl.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class TraditionalTestGameIcon : PathControl
    {
        static TraditionalTestGameIcon()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TraditionalTestGameIcon), new FrameworkPropertyMetadata(typeof(TraditionalTestGameIcon)));
        }
    }
}
