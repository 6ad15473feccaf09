/*
 * Tracks a player's lifetime kills at elite difficulty from the global ranking model.
 * CheckComplete compares KillsAsElite with the threshold, and ApplyProgress copies the same count
 * into CurrentValue, so the shown progress and the completion test read one field.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class ChallengeEliteKillClub : GlobalPlayerRankingProgressAchievement
    {
        public ChallengeEliteKillClub(SessionMode sessionMode)
            : base(AchievementType.ChallengeEliteKillClub, AchievementCategoryType.Challenges, PelbeNo.Common.Languages.DisplayResources.ChallengeEliteKillClubDescription, 20,
                  null, 0, MaxKills, sessionMode)
        {
        }

        /// <summary>
        /// Passed to the base constructor and also used as the completion threshold, so changing it
        /// moves both together: 999 kills stays incomplete and 1,000 completes.
        /// </summary>
        private const int MaxKills = 1_000;

        public override bool CheckComplete(GlobalPlayerRankingTransportModel value, GameModeType gameMode)
        {
            return value.KillsAsElite >= MaxKills;
        }

        public override void ApplyProgress(GlobalPlayerRankingTransportModel currentValue)
        {
            CurrentValue = currentValue.KillsAsElite;
        }
    }
}
