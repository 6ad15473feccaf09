/*
 * Outcome of an admin ban command. Execute bans the user id on the hub, then broadcasts an
 * unsigned notice naming that user to everyone; the ban flag itself is set earlier by
 * ChatServiceSingleton.Send.
 */
namespace TalroDor.Web.Common.Chat
{
    public class BanSendResponse : BaseSendResponse
    {
        private readonly BroadcastMessageModel _broadcastMessageModel;

        private readonly int _userId;

        public BanSendResponse(int userId, string userName)
        {
            _userId = userId;
            _broadcastMessageModel = BroadcastMessageModel.ForUnsignedFactory("admin banned " + userName, "#000000");
        }

        public override void Execute(IChatHubContext hubContext)
        {
            hubContext.Ban(_userId);
            hubContext.Broadcast(_broadcastMessageModel);
        }
    }
}
