/*
 * A member-less PathControl whose static constructor keys its default style to Bullet itself.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class Bullet : PathControl
    {
        static Bullet()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Bullet), new FrameworkPropertyMetadata(typeof(Bullet)));
        }
    }
}
