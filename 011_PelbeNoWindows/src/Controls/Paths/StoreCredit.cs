/*
 * A PathControl subtype whose static constructor makes StoreCredit its own default style key.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class StoreCredit : PathControl
    {
        static StoreCredit()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(StoreCredit), new FrameworkPropertyMetadata(typeof(StoreCredit)));
        }
    }
}
