/*
 * Answers /status to the requester only with two unsigned lines: 12 and 3 give "Unique Visits:
 * 12", Environment.NewLine, then "Live Clients: 3".
 */
using System;

namespace TalroDor.Web.Common.Chat
{
    public class StatusSendResponse : BaseSendResponse
    {
        private readonly BroadcastMessageModel _broadcastMessageModel;

        public StatusSendResponse(int uniqueVisits, int liveClients)
        {
            var message = string.Format("Unique Visits: {0}{2}Live Clients: {1}", uniqueVisits, liveClients, Environment.NewLine);
            _broadcastMessageModel = BroadcastMessageModel.ForUnsignedFactory(message, "#000000");
        }

        public override void Execute(IChatHubContext hubContext)
        {
            hubContext.BroadcastToRequestor(_broadcastMessageModel);
        }
    }
}
