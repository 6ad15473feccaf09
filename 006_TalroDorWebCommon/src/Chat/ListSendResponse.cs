/*
 * Outcome of the /list command. It sends, only to the requester, one unsigned message holding a
 * line break and then each user name on its own line; ann and bob give a blank first line, then
 * ann, then bob.
 */
using System.Collections.Generic;
using System.Text;

namespace TalroDor.Web.Common.Chat
{
    public class ListSendResponse : BaseSendResponse
    {
        private readonly BroadcastMessageModel _broadcastMessageModel;

        public ListSendResponse(IEnumerable<string> userNames)
        {
            var stringBuilder = new StringBuilder();

            stringBuilder.AppendLine();

            foreach (var userName in userNames)
                stringBuilder.AppendLine(userName);

            _broadcastMessageModel = BroadcastMessageModel.ForUnsignedFactory(stringBuilder.ToString(), "#000000");
        }

        public override void Execute(IChatHubContext hubContext)
        {
            hubContext.BroadcastToRequestor(_broadcastMessageModel);
        }
    }
}
