/*
 * Push contract with two groups of methods. The Force methods send pinger status, game status,
 * page, loading and match-winner models, and the Update methods send scores, play state, score
 * details and device errors. Device scores go singly or as a sequence, team scores go as one
 * MatchTeamScores, and device errors take an IList of LoadableMobileDevice.
 */
using System.Collections.Generic;
using TalroDor.Mobile.Common.Data;
using PelbeNo.Common.Enums;

namespace TalroDor.Desktop.ViewModels.Mobile.Services
{
    public interface IMobilePushService {
        void ForceDevicePingerStatus(ForceDevicePingerStatusTransportModel devicePingerStatus);
        void ForceDeviceGameStatus(DeviceGameStatusUpdate deviceGameStatus);
        void ForceLoadPageUpdate(ForceLoadPageUpdateTransportModel loadPageUpdate);
        void ForceLoadingUpdate(ForceLoadingUpdateTransportModel loadingUpdate);
        void ForceSelectMatchWinner(MatchWinnerOptionsTransportModel matchWinner);
        void UpdateDeviceScore(MatchHostDeviceScore score);
        void UpdateMultipleDeviceScores(IEnumerable<MatchHostDeviceScore> scores);
        void UpdateTeamScores(MatchTeamScores scores);
        void UpdateScoreDetails(MatchScoreDetails details);
        void UpdateMatchPlayState(MatchPlayState state);
        void UpdateDeviceErrors(IList<LoadableMobileDevice> devices);
    }
}
