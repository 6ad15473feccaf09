/*
 * Tracks a lifetime progress challenge from the player's global ranking. Progress follows the
 * veteran kill total, and completion comes at 1000 kills.
 */
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class ChallengeVeteranKillClub : GlobalPlayerRankingProgressAchievement
    {
        /// <summary>
        /// Serves both as the base's maxValue and as the completion threshold, so progress and
        /// completion always use the same limit.
        /// </summary>
        private const int MaxKills = 1000;

        public ChallengeVeteranKillClub(Enums.SessionMode sessionMode) : base(AchievementType.ChallengeVeteranKillClub,
            AchievementCategoryType.Challenges,
            DisplayResources.ChallengeVeteranKillClubDescription,
            20, maxValue: MaxKills, sessionMode: sessionMode)
        {
        }

        /// <summary>
        /// Kills As Veteran
        /// </summary>
        public override bool CheckComplete(GlobalPlayerRanking value, GameModeType gameMode)
        {
            return value.KillsAsVeteran >= MaxKills;
        }

        /// <summary>
        /// Kills As Veteran
        /// </summary>
        public override void ApplyProgress(GlobalPlayerRanking currentValue)
        {
            // Overwrites rather than adds, so calling it repeatedly with the same ranking leaves
            // the same value.
            CurrentValue = currentValue.KillsAsVeteran;
        }
    }
}
