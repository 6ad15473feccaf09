/*
 * Outcome of an ordinary chat line: broadcasts the text to everyone as a standard message under
 * the sender's name and assigned color.
 */
namespace TalroDor.Web.Common.Chat
{
    public class BroadcastSendResponse : BaseSendResponse
    {
        private readonly BroadcastMessageModel _broadcastMessageModel;

        public BroadcastSendResponse(string userName, string message, string color)
        {
            _broadcastMessageModel = BroadcastMessageModel.ForStandardFactory(userName, message, color);
        }

        public override void Execute(IChatHubContext hubContext)
        {
            hubContext.Broadcast(_broadcastMessageModel);
        }
    }
}
