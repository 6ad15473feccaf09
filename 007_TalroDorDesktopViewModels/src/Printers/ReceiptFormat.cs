/*
 * Receipt layouts with explicit values: Default is 0 and UAETaxInvoice is 1.
 */
namespace TalroDor.Desktop.ViewModels.Printers
{
    public enum ReceiptFormat
    {
        Default = 0,
        UAETaxInvoice = 1,
    }
}
