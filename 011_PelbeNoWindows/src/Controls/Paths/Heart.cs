/*
 * A PathControl subtype whose default style is looked up under the Heart type key.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class Heart : PathControl
    {
        static Heart()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Heart), new FrameworkPropertyMetadata(typeof(Heart)));
        }
    }
}
