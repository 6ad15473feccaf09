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
    }
}
