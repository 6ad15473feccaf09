namespace TalroDor.Web.Data.Models
{
    /// <summary>
    /// Enumeration of possible membership emails.
    /// </summary>
    public enum MembershipEmailType
    {
        /// <summary>
        /// NewMember is 0, so it is the default value.
        /// </summary>
        NewMember = 0,
        TransactionSuccessful = 1,
        MembershipCancelled = 2,
        CreditCardExpiresFirst = 3,
        CreditCardExpiresSecond = 4,
        MembershipExpired = 5,
    }
}
