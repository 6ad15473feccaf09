/*
 * Outcome of an admin unban command. Execute lifts the ban on the hub for the user id, then
 * broadcasts an unsigned notice naming that user to everyone.
 */
namespace TalroDor.Web.Common.Chat
{
    public class UnBanSendresponse : BaseSendResponse
    {
        private readonly BroadcastMessageModel _broadcastMessageModel;

        private readonly int _userId;

        public UnBanSendresponse(int userId, string userName)
        {
            _userId = userId;
            _broadcastMessageModel = BroadcastMessageModel.ForUnsignedFactory("admin un banned " + userName, "#000000");
        }

        public override void Execute(IChatHubContext hubContext)
        {
            hubContext.UnBan(_userId);
            hubContext.Broadcast(_broadcastMessageModel);
        }
    }
}
