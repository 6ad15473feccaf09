/*
 * Event data that holds an object sender and an integer player id; the constructor sets both, and
 * outside code can only read them.
 */
using System;

namespace TalroDor.Web.Data.Client.Helpers
{
    public class PlayerPictureDownloadCompletedEventArgs : EventArgs
    {
        public PlayerPictureDownloadCompletedEventArgs(object sender, int playerId)
        {
            Sender = sender;
            PlayerId = playerId;
        }

        public int PlayerId { get; private set; }

        public object Sender { get; private set; }
    }
}
