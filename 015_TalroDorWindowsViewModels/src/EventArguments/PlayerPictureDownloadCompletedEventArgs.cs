using System;

namespace TalroDor.Windows.ViewModels.EventArguments
{
    /// <summary>
    /// Published when the picture of the player with this id has been downloaded.
    /// </summary>
    public class PlayerPictureDownloadCompletedEventArgs : EventArgs
    {
        public PlayerPictureDownloadCompletedEventArgs(int playerId)
        {
            PlayerId = playerId;
        }

        public int PlayerId { get; }
    }
}
