/*
 * Outcome of the /clear command. Execute clears the hub's chat, then broadcasts a standard
 * "cleared chat" message signed with the admin display name.
 */
namespace TalroDor.Web.Common.Chat
{
    public class ClearSendResponse : BaseSendResponse
    {
        private readonly BroadcastMessageModel _broadcastMessageModel;

        public ClearSendResponse()
        {
            _broadcastMessageModel = BroadcastMessageModel.ForStandardFactory(AdminUserName, "cleared chat", "#000000");
        }

        public override void Execute(IChatHubContext hubContext)
        {
            hubContext.Clear();
            hubContext.Broadcast(_broadcastMessageModel);
        }
    }
}
