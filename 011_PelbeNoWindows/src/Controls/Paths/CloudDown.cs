/*
 * Path icon control drawn with PathControl's brushes and its own default style.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class CloudDown : PathControl
    {
        static CloudDown()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CloudDown), new FrameworkPropertyMetadata(typeof(CloudDown)));
        }
    }
}
