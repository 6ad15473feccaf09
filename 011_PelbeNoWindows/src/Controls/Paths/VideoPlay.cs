using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    /// <summary>
    /// A PathControl subtype that has WPF look up its default style under VideoPlay.
    /// </summary>
    public class VideoPlay : PathControl
    {
        static VideoPlay()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(VideoPlay), new FrameworkPropertyMetadata(typeof(VideoPlay)));
        }
    }
}
