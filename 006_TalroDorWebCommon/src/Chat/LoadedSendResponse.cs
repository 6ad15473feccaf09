/*
 * Join notice for a user whose page loaded. ChatServiceSingleton.Loaded sets the flag, and Execute
 * broadcasts "<name> has joined chat" to everyone only when the flag is true, otherwise doing
 * nothing.
 */
namespace TalroDor.Web.Common.Chat
{
    public class LoadedSendResponse : BaseSendResponse
    {
        private readonly BroadcastMessageModel _broadcastMessageModel;

        private readonly bool _shouldSend;

        public LoadedSendResponse(bool shouldSend, string userName)
        {
            _shouldSend = shouldSend;
            _broadcastMessageModel = BroadcastMessageModel.ForUnsignedFactory(userName + " has joined chat", "#000000");
        }

        public override void Execute(IChatHubContext hubContext)
        {
            if (_shouldSend)
                hubContext.Broadcast(_broadcastMessageModel);
        }
    }
}
