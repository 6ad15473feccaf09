/*
 * A PathControl subtype that has WPF look up its default style under Group.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class Group : PathControl
    {
        static Group()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Group), new FrameworkPropertyMetadata(typeof(Group)));
        }
    }
}
