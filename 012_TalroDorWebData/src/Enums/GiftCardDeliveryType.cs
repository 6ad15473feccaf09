namespace TalroDor.Web.Data.Enums
{
    /// <summary>
    /// Type of delivery for gift cards.
    /// </summary>
    public enum GiftCardDeliveryType
    {
        /// <summary>
        /// Email is 0 and therefore the default delivery method.
        /// </summary>
        Email = 0,
        SnailMail = 1,
        Print = 2,
    }
}
