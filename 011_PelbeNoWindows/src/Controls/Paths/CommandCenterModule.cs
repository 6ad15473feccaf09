/*
 * Path icon control that only adds its own default style key to PathControl's fill and hover
 * behavior.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class CommandCenterModule : PathControl
    {
        static CommandCenterModule()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CommandCenterModule), new FrameworkPropertyMetadata(typeof(CommandCenterModule)));
        }
    }
}
