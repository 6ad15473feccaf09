namespace PelbeNo.Common.Enums
{
    /// <summary>
    /// Possible kinds of cash denominations that the kiosk can accept as credit
    /// </summary>
    public enum CashDenomination
    {
        /// <summary>
        /// Members have no explicit values, so inserting one in the middle shifts every later
        /// denomination's number.
        /// </summary>
        Penny,
        Nickel,
        Dime,
        Quarter,
        One,
        Five,
        Ten,
        Twenty,
        Fifty,
        OneHundred,
        Other,
    }
}
