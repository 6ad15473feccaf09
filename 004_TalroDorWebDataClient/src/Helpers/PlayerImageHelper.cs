/*
 * Resolves the face picture path for one player. It uses a downloaded file keyed by player id and
 * picture timestamp, and falls back to the face image service by user name. A missing file starts
 * one background download per path, and a locked static set shares that rule across instances.
 * Once the file is written, an event on the hub lets listeners reload.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using TalroDor.Common.Services;
using TalroDor.Web.Data.Client;
using PelbeNo.Common;

namespace TalroDor.Web.Data.Client.Helpers
{
    /// <summary>
    /// Face picture of a ranked player: the copy downloaded for the player's current picture date
    /// when there is one, else the local face image named after the player. A missing picture is
    /// downloaded once in the background; PlayerPictureDownloadCompletedEventArgs tells the view
    /// models to read it again.
    /// </summary>
    public class PlayerImageHelper
    {
        private const string PlayerPicturesFolder = "Images\\Players";
        private static readonly object SyncRoot = new object();
        private static readonly HashSet<string> DownloadsRunning = new HashSet<string>();

        private readonly int? _playerId;
        private readonly DateTime? _pictureDateTime;
        private readonly string _userName;

        public PlayerImageHelper(int? playerId, DateTime? pictureDateTime, string userName)
        {
            _playerId = playerId;
            _pictureDateTime = pictureDateTime;
            _userName = userName;
        }

        public string TryGetFaceImageSource()
        {
            if (_playerId.HasValue && _pictureDateTime.HasValue)
            {
                // The file name joins the id to a timestamp given to the second, such as player 42
                // followed by fourteen digits, so a new picture date always gives a new file name.
                var picturePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, PlayerPicturesFolder, $"{_playerId.Value}_{_pictureDateTime.Value:yyyyMMddHHmmss}.jpg");
                if (File.Exists(picturePath))
                    return picturePath;

                // This call still returns the fallback image; the download only serves later
                // calls.
                StartDownload(_playerId.Value, picturePath);
            }

            return string.IsNullOrEmpty(_userName) ? null : Container.GetObject<IPlayerImageService>()?.GetFaceImage(_userName);
        }

        private static void StartDownload(int playerId, string picturePath)
        {
            lock (SyncRoot)
            {
                // Add returns false while the path is already being fetched, so concurrent callers
                // start no second download.
                if (!DownloadsRunning.Add(picturePath))
                    return;
            }

            Task.Run(async () =>
            {
                try
                {
                    var picture = await Container.GetObject<IWebApiService>().GetPlayerPicture(playerId);
                    // An empty or missing picture writes and publishes nothing, and the finally
                    // block still frees the path so a later call retries.
                    if (picture == null || picture.Length == 0)
                        return;

                    Directory.CreateDirectory(Path.GetDirectoryName(picturePath));
                    File.WriteAllBytes(picturePath, picture);
                    Container.GetObject<IEventHub>().Publish(new PlayerPictureDownloadCompletedEventArgs(null, playerId));
                }
                catch (Exception e)
                {
                    ErrorService.Instance.SendException(e, info: "Player picture download failed");
                }
                finally
                {
                    lock (SyncRoot)
                        DownloadsRunning.Remove(picturePath);
                }
            });
        }
    }
}
