/*
 * A PathControl subtype whose static constructor points the default style lookup at
 * ReceiptPrinter.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class ReceiptPrinter : PathControl
    {
        static ReceiptPrinter()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ReceiptPrinter), new FrameworkPropertyMetadata(typeof(ReceiptPrinter)));
        }
    }
}
