/*
 * Base for chat outcomes; callers apply each one to the hub through Execute.
 */
namespace TalroDor.Web.Common.Chat
{
    public abstract class BaseSendResponse
    {
        public const string AdminUserName = "admin";

        public abstract void Execute(IChatHubContext hubContext);
    }
}
