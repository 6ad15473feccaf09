/*
 * Path control whose only code makes WPF find its default style by this type.
 */
using System.Windows;


namespace PelbeNo.Windows.Controls.Paths
{
    public class RespawnAll : PathControl
    {
        static RespawnAll()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RespawnAll), new FrameworkPropertyMetadata(typeof(RespawnAll)));
        }
    }
}
