namespace TalroDor.Web.Data.Enums
{
    /// <summary>
    /// Type of the gateway.
    /// </summary>
    public enum GatewayType
    {
        /// <summary>
        /// Ecommerce is 0 and therefore the default value.
        /// </summary>
        Ecommerce = 0,
        Retail = 1,
    }
}
