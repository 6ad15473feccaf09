/*
 * A member-less PathControl whose static constructor keys its default style to BirdLogo itself.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class BirdLogo : PathControl
    {
        static BirdLogo()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BirdLogo), new FrameworkPropertyMetadata(typeof(BirdLogo)));
        }
    }
}
