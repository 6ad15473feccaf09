/*
 * Tracks the lifetime kills counted in KillsFromChallengerVsChallenger on the global ranking model
 * and completes at 500. ApplyProgress copies the same field into CurrentValue, so the shown
 * progress and the completion test use one source.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class ChallengeISeeDeadPeopleEverywhere : GlobalPlayerRankingProgressAchievement
    {
        public ChallengeISeeDeadPeopleEverywhere(SessionMode sessionMode)
            : base(AchievementType.ChallengeISeeDeadPeopleEverywhere, AchievementCategoryType.Challenges, PelbeNo.Common.Languages.DisplayResources.ChallengeISeeDeadPeopleEverywhereDescription, 20, null, 0, MinimumKills, sessionMode)
        {
        }

        /// <summary>
        /// Passed to the base constructor and used as the threshold in CheckComplete, so the two
        /// stay aligned: 499 kills is incomplete and 500 completes.
        /// </summary>
        private const int MinimumKills = 500;

        public override bool CheckComplete(GlobalPlayerRankingTransportModel globalPlayerRanking, GameModeType gameMode)
        {
            return globalPlayerRanking.KillsFromChallengerVsChallenger >= MinimumKills;
        }

        public override void ApplyProgress(GlobalPlayerRankingTransportModel globalPlayerRanking)
        {
            CurrentValue = globalPlayerRanking.KillsFromChallengerVsChallenger;
        }
    }
}
