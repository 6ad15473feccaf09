/*
 * A PathControl subtype whose static constructor points the default style lookup at PrintReceipt.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class PrintReceipt : PathControl
    {
        static PrintReceipt()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(PrintReceipt), new FrameworkPropertyMetadata(typeof(PrintReceipt)));
        }
    }
}
