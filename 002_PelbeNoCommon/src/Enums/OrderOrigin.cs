namespace PelbeNo.Common.Enums
{
    /// <summary>
    /// Specifies known order origins.
    /// </summary>
    public enum OrderOrigin
    {
        /// <summary>
        /// Specifies that this is an online order.
        /// </summary>
        Online = 0,

        /// <summary>
        /// Specifies that this is a kiosk order.
        /// </summary>
        Kiosk = 1,
        
        /// <summary>
        /// Specifies that this is a point of sale order.
        /// </summary>
        PointOfSales = 2,

        /// <summary>
        /// Specifies that this is a sales vu order.
        /// </summary>
        SalesVu = 3,

        /// <summary>
        /// Specifies that this is a groupon order.
        /// </summary>
        Groupon = 4,
    }
}
