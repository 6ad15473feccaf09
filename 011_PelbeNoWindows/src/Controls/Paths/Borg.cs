/*
 * Path icon control that uses PathControl's brushes and its own default style.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class Borg : PathControl
    {
        static Borg()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Borg), new FrameworkPropertyMetadata(typeof(Borg)));
        }
    }
}
