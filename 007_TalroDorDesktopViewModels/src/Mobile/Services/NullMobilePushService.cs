/*
 * Implements IMobilePushService with methods that do nothing, so code holding the interface can
 * call it when no SignalR host runs; every update is accepted and discarded.
 */
using System.Collections.Generic;
using TalroDor.Mobile.Common.Data;
using TalroDor.Mobile.Common.Services;
using PelbeNo.Common.Enums;

namespace TalroDor.Desktop.ViewModels.Mobile.Services
{
    /// <summary>
    /// Sending updates to phone client not overridden
    /// </summary>
    public class NullMobilePushService : IMobilePushService
    {
        /// <summary>
        /// Arguments are never read, so null is accepted by every method here.
        /// </summary>
        public void ForceDevicePingerStatus(
            ForceDevicePingerStatusTransportModel devicePingerStatus)
        {
        }

        public void ForceDeviceGameStatus(DeviceGameStatusUpdate deviceGameStatus)
        {
        }

        public void ForceLoadPageUpdate(
            ForceLoadPageUpdateTransportModel loadPageUpdate)
        {
        }

        public void ForceLoadingUpdate(ForceLoadingUpdateTransportModel loadingUpdate)
        {
        }

        public void ForceSelectMatchWinner(
            MatchWinnerOptionsTransportModel matchWinner)
        {
        }

        public void UpdateDeviceScore(MatchHostDeviceScore score)
        {
        }

        public void UpdateMultipleDeviceScores(IEnumerable<MatchHostDeviceScore> scores)
        {
        }

        public void UpdateTeamScores(MatchTeamScores scores)
        {
        }

        public void UpdateScoreDetails(MatchScoreDetails details)
        {
        }

        public void UpdateMatchPlayState(MatchPlayState state)
        {
        }

        /// <summary>
        /// Keeps no throttling state, unlike MobilePushService; every list is ignored alike.
        /// </summary>
        public void UpdateDeviceErrors(IList<LoadableMobileDevice> devices)
        {
        }
    }
}
