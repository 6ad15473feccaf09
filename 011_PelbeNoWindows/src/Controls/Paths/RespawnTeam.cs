/*
 * A PathControl subtype whose static constructor points the default style lookup at RespawnTeam.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class RespawnTeam : PathControl
    {
        static RespawnTeam()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RespawnTeam), new FrameworkPropertyMetadata(typeof(RespawnTeam)));
        }
    }
}
