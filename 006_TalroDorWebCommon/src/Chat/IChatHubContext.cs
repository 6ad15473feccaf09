/*
 * Hub operations that send responses call from Execute: ban state, clearing, and broadcasting to
 * everyone or only to the requester.
 */
namespace TalroDor.Web.Common.Chat
{
    public interface IChatHubContext
    {
        void Ban(int userId);

        void Broadcast(BroadcastMessageModel broadcastMessageModel);

        void BroadcastToRequestor(BroadcastMessageModel broadcastMessageModel);

        void Clear();

        void UnBan(int userId);
    }
}
