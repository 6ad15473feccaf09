/*
 * Registers TargetControlModule as its own default style key, so it is styled apart from
 * PathControl.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class TargetControlModule : PathControl
    {
        static TargetControlModule()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TargetControlModule), new FrameworkPropertyMetadata(typeof(TargetControlModule)));
        }
    }
}
