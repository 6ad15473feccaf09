/*
 * Outcome of an admin billboard command: broadcasts the given text to everyone as a
 * billboard-flagged message signed with the admin display name.
 */
namespace TalroDor.Web.Common.Chat
{
    public class BillboardSendResponse : BaseSendResponse
    {
        private readonly BroadcastMessageModel _broadcastMessageModel;

        public BillboardSendResponse(string message)
        {
            _broadcastMessageModel = BroadcastMessageModel.ForBillboardFactory(AdminUserName, message, "#000000");
        }

        public override void Execute(IChatHubContext hubContext)
        {
            hubContext.Broadcast(_broadcastMessageModel);
        }
    }
}
