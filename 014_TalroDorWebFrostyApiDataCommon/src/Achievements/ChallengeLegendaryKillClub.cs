/*
 * Tracks a player's lifetime kills at legendary difficulty from the global ranking model.
 * CheckComplete compares KillsAsLegendary with the threshold, and ApplyProgress copies that same
 * count into CurrentValue for progress.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class ChallengeLegendaryKillClub : GlobalPlayerRankingProgressAchievement
    {
        public ChallengeLegendaryKillClub(SessionMode sessionMode)
            : base(AchievementType.ChallengeLegendaryKillClub, AchievementCategoryType.Challenges, PelbeNo.Common.Languages.DisplayResources.ChallengeLegendaryKillClubDescription, 20,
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
            return value.KillsAsLegendary >= MaxKills;
        }

        public override void ApplyProgress(GlobalPlayerRankingTransportModel currentValue)
        {
            CurrentValue = currentValue.KillsAsLegendary;
        }
    }
}
