namespace TalroDor.Web.Data.Enums
{
    /// <summary>
    /// Facebook event types.
    /// </summary>
    public enum FacebookEventType
    {
        /// <summary>
        /// NewCustomerPurchase is 0 and therefore the default value.
        /// </summary>
        NewCustomerPurchase = 0,
        ReturnCustomerPurchase = 1,
    }
}
