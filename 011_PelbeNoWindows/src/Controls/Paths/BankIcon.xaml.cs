/*
 * A member-less PathControl whose static constructor keys its default style to BankIcon itself.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class BankIcon : PathControl
    {
        static BankIcon()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BankIcon), new FrameworkPropertyMetadata(typeof(BankIcon)));
        }
    }
}
