/*
 * Sender identity plus name lookups, which SendRequest uses for user ids and admin checks.
 */
namespace TalroDor.Web.Common.Chat
{
    public interface IChatContext
    {
        int UserId { get; }

        string UserName { get; }

        int FindUserId(string userName);

        bool IsUserAdmin(string userName);
    }
}
