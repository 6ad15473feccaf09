/*
 * Declares a set of one-way update methods. Each takes a data model, a list of models or a
 * message, and gives the caller nothing back to read. Only UpdateEATeamOptions returns a Task.
 * Every other member is void, so callers cannot await those calls or observe their completion
 * through the call.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using PelbeNo.Common.Enums;
using TalroDor.Mobile.Common.Data;

namespace TalroDor.Mobile.Common.Services
{
    public interface IIcePhoneHubClient
    {
        /// <summary>
        /// Takes a plain string; the interface puts no constraint on its format.
        /// </summary>
        void SetConnectionId(string connectionId);

        void UpdatePhonesConnected(List<PhoneInfo> infos);

        /// <summary>
        /// Because this returns a Task, callers can await it and see a failure through the returned
        /// task.
        /// </summary>
        Task UpdateEATeamOptions(PhoneOptionList<FacilitySessionTeamTransportModel> options);

        void UpdateMissionCardOptions(PhoneOptionList<MissionCard> options);

        void UpdateShowCardOptions(PhoneOptionList<ShowCard> options);

        void UpdateNextMissionSelectionPage(NextMissionTransportModel nextMission);

        void UpdateMissionTeamOptions(List<MissionTeamTransportModel> options);

        void UpdateAccessoryOptions(PhoneOptionList<ArmoryDeviceTransportModel> options);

        void UpdateTeamReady(MissionTeamTransportModel team);

        void UpdateTeamReadyForPlay(MissionTeamTransportModel team);

        void UpdateSpecialRoles(PhoneOptionList<FacilitySessionPlayerTransportModel> roles);

        void ForceLoadingUpdate(ForceLoadingUpdateTransportModel model);

        void ForceLoadPageUpdate(ForceLoadPageUpdateTransportModel model);

        void ForceDevicePingerStatus(ForceDevicePingerStatusTransportModel model);

        void ForceDeviceGameStatus(DeviceGameStatusUpdate deviceGameStatus);

        void ForceSelectMatchWinner(MatchWinnerOptionsTransportModel model);

        void UpdateDeviceScore(MatchHostDeviceScore score);

        /// <summary>
        /// Takes any IEnumerable of the same score type that UpdateDeviceScore takes one at a time.
        /// </summary>
        void UpdateMultipleDeviceScores(IEnumerable<MatchHostDeviceScore> scores);

        void UpdateTeamScores(MatchTeamScores scores);

        void UpdateScoreDetails(MatchScoreDetails details);

        void UpdateMatchPlayState(MatchPlayState state);

        void UpdateDeviceErrors(IList<LoadableMobileDevice> devices);

        void UpdateManualShows(IList<ManualShow> manualShows);

        void ForcePage(ForcePageNavigationTransportModel model);

        void ForcePageBack(ForcePageNavigationTransportModel model);

        /// <summary>
        /// The duration is a nullable count of milliseconds, and the interface leaves the meaning
        /// of null to implementations. DisplaySuccess and DisplayError share this signature.
        /// </summary>
        void DisplayInfo(string message, int? durationMilliseconds);

        void DisplaySuccess(string message, int? durationMilliseconds);

        void DisplayError(string message, int? durationMilliseconds);
    }
}
