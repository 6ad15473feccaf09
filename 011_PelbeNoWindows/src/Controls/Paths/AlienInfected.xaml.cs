/*
 * A member-less PathControl whose static constructor keys its default style to the AlienInfected
 * type itself.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class AlienInfected : PathControl
    {
        static AlienInfected()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(AlienInfected), new FrameworkPropertyMetadata(typeof(AlienInfected)));
        }
    }
}
