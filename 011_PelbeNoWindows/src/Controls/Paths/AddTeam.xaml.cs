/*
 * A member-less PathControl whose static constructor keys its default style to AddTeam itself.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class AddTeam : PathControl
    {
        static AddTeam()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(AddTeam), new FrameworkPropertyMetadata(typeof(AddTeam)));
        }
    }
}
