/*
 * Broadcasts match updates to every connected phone through the hub context given to the
 * constructor. Most calls pass straight through; single-score, team-score and score-detail updates
 * drop a null argument, and device error lists are throttled by remembering the last list sent and
 * when it went out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNet.SignalR;
using TalroDor.Mobile.Common.Data;
using TalroDor.Mobile.Common.Services;
using PelbeNo.Common.Enums;

namespace TalroDor.Desktop.ViewModels.Mobile.Services
{
    /// <summary>
    /// Pushes updates to phone clients via SignalR
    /// </summary>
    public class MobilePushService : IMobilePushService
    {
        private IHubContext<IIcePhoneHubClient> _context;
        /// <summary>
        /// Time of the last error broadcast; null until the first one, which forces that first
        /// send.
        /// </summary>
        private DateTime? _deviceErrorUpdate;
        /// <summary>
        /// The last error list sent, held as the caller's own list; starts empty.
        /// </summary>
        private IList<LoadableMobileDevice> _deviceErrors = new List<LoadableMobileDevice>();

        public MobilePushService(IHubContext<IIcePhoneHubClient> context) => _context = context;

        public void ForceDevicePingerStatus(
            ForceDevicePingerStatusTransportModel devicePingerStatus) => _context.Clients.All.ForceDevicePingerStatus(devicePingerStatus);

        public void ForceDeviceGameStatus(DeviceGameStatusUpdate deviceGameStatus) => _context.Clients.All.ForceDeviceGameStatus(deviceGameStatus);

        public void ForceLoadPageUpdate(
            ForceLoadPageUpdateTransportModel loadPageUpdate) => _context.Clients.All.ForceLoadPageUpdate(loadPageUpdate);

        public void ForceLoadingUpdate(
            ForceLoadingUpdateTransportModel loadingUpdate) => _context.Clients.All.ForceLoadingUpdate(loadingUpdate);

        public void ForceSelectMatchWinner(
            MatchWinnerOptionsTransportModel matchWinner) => _context.Clients.All.ForceSelectMatchWinner(matchWinner);

        public void UpdateDeviceScore(MatchHostDeviceScore score)
        {
            if (score == null) return;
            _context.Clients.All.UpdateDeviceScore(score);
        }

        /// <summary>
        /// Unlike the single-score update, no null check is made here.
        /// </summary>
        public void UpdateMultipleDeviceScores(IEnumerable<MatchHostDeviceScore> scores) =>
            _context.Clients.All.UpdateMultipleDeviceScores(scores);

        public void UpdateTeamScores(MatchTeamScores scores)
        {
            if (scores == null) return;
            _context.Clients.All.UpdateTeamScores(scores);
        }

        public void UpdateScoreDetails(MatchScoreDetails details)
        {
            if (details == null) return;
            _context.Clients.All.UpdateScoreDetails(details);
        }

        public void UpdateMatchPlayState(MatchPlayState state) => _context.Clients.All.UpdateMatchPlayState(state);

        public void UpdateDeviceErrors(IList<LoadableMobileDevice> devices)
        {
            // only refresh every 5 seconds because it can cause mobile devices to handle errors even if there are no errors
            var update = !_deviceErrorUpdate.HasValue || _deviceErrorUpdate.Value.AddSeconds(5) < DateTime.Now;
            // check for differences because it can cause mobile devices to handle errors even if there are no errors
            var different = devices.Count != _deviceErrors.Count || !devices.All(_deviceErrors.Contains);
            
            // Sends when either test holds. For example, [A,B] sent at 0 s; [A,B] again at 3 s is
            // skipped, [A] at 3 s is sent since the count differs, and [A,B] at 6 s is sent since
            // over 5 s have passed. Matching uses Contains, so it depends on the element type's
            // equality.
            if (update || different)
            {
                _context.Clients.All.UpdateDeviceErrors(devices);
                _deviceErrors = devices;
                _deviceErrorUpdate = DateTime.Now;
            }
        }
    }
}
