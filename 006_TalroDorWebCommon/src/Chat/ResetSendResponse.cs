/*
 * Confirms the /reset command to the requester only, with a standard "cleared stats" message. The
 * counters have already been cleared by ChatServiceSingleton before this is built.
 */
namespace TalroDor.Web.Common.Chat
{
    public class ResetSendResponse : BaseSendResponse
    {
        private readonly BroadcastMessageModel _broadcastMessageModel;

        public ResetSendResponse()
        {
            _broadcastMessageModel = BroadcastMessageModel.ForStandardFactory(AdminUserName, "cleared stats", "#000000");
        }

        public override void Execute(IChatHubContext hubContext)
        {
            hubContext.BroadcastToRequestor(_broadcastMessageModel);
        }
    }
}
