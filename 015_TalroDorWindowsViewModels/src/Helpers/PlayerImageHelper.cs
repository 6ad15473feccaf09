using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading.Tasks;
using TalroDor.Common.Services;
using TalroDor.Web.Data.Client;
using TalroDor.Windows.ViewModels.EventArguments;
using PelbeNo.Common;

namespace TalroDor.Windows.ViewModels.Helpers
{
    /// <summary>
    /// A player's face picture: a ranked player's downloaded picture of the given date once it is
    /// on disk, else the local face image of the player's name. The first ask for a missing
    /// picture downloads it in the background and then publishes PlayerPictureDownloadCompletedEventArgs.
    /// </summary>
    public class PlayerImageHelper
    {
        private static readonly ConcurrentDictionary<string, bool> Downloading = new ConcurrentDictionary<string, bool>();

        private readonly int? _playerId;
        private readonly DateTime? _pictureDateTime;
        private readonly string _playerName;

        public PlayerImageHelper(int? playerId, DateTime? pictureDateTime, string playerName)
        {
            _playerId = playerId;
            _pictureDateTime = pictureDateTime;
            _playerName = playerName;
        }

        public string TryGetFaceImageSource()
        {
            if (_playerId.HasValue && _pictureDateTime.HasValue)
            {
                var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Images", "Players", $"{_playerId}_{_pictureDateTime:yyyyMMddHHmmss}.jpg");
                if (File.Exists(path))
                    return path;
                if (Downloading.TryAdd(path, true))
                    Task.Run(() => Download(_playerId.Value, path));
            }

            return string.IsNullOrEmpty(_playerName) ? null : Container.GetObject<IPlayerImageService>()?.GetFaceImage(_playerName);
        }

        private static async Task Download(int playerId, string path)
        {
            try
            {
                var picture = await Container.GetObject<IWebApiService>().GetPlayerPicture(playerId);
                if (picture == null || picture.Length == 0)
                    return;
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllBytes(path, picture);
                Container.GetObject<IEventHub>().Publish(new PlayerPictureDownloadCompletedEventArgs(playerId));
            }
            catch (Exception e)
            {
                ErrorService.Instance.SendException(e, info: "Player picture download failed");
            }
            finally
            {
                Downloading.TryRemove(path, out _);
            }
        }
    }
}
