namespace PelbeNo.IO.Star
{
    /// <summary>
    /// Represents an item in an Order
    /// </summary>
    public interface IOrderItem
    {
        string Name { get; set; }
        string Code { get; set; }
        /// <summary>
        /// Read only; the printed item amount comes from here.
        /// </summary>
        decimal SubTotal { get; }
        // Read by the desktop receipt printer (TalroDor.Desktop.ViewModels ReceiptPrinterHelper).
        int Quantity { get; }
        decimal ItemPrice { get; }
        decimal DiscountAmount { get; }
        string DiscountNameDisplay { get; }
        decimal AllocatedTax { get; }
    }
}
