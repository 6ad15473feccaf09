/*
 * Identifies which membership email to send, including first and second card expiry notices.
 */
namespace TalroDor.Web.FrostyApi.Data.Common.Enums
{
    public enum MembershipEmailType
    {
        NewMember,
        TransactionSuccessful,
        MembershipCancelled,
        CreditCardExpiresFirst,
        CreditCardExpiresSecond,
        MembershipExpired,
    }
}
