/*
 * Path icon control drawn with PathControl's brushes and its own default style.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class LightningBolt : PathControl
    {
        static LightningBolt()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LightningBolt), new FrameworkPropertyMetadata(typeof(LightningBolt)));
        }
    }
}
