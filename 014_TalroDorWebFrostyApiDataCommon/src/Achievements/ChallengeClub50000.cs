/*
 * Tracks a challenge achievement that completes once a player's bonus score reaches 50,000, with
 * that same score shown as the progress value.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class ChallengeClub50000 : GlobalPlayerRankingProgressAchievement
    {
        private const int MaxExperience = 50000;
        public ChallengeClub50000(SessionMode sessionMode) : base(AchievementType.ChallengeClub50000, AchievementCategoryType.Challenge, DisplayResources.ChallengeClub50000Description, 20, null, 0, MaxExperience, sessionMode)
        {
        }

        public override bool CheckComplete(GlobalPlayerRankingTransportModel value, GameModeType gameMode)
        {
            // Inclusive: a ScoreFromBonus of exactly 50,000 completes, while 49,999 does not.
            return value.ScoreFromBonus >= MaxExperience;
        }

        public override void ApplyProgress(GlobalPlayerRankingTransportModel currentValue)
        {
            // Copied without capping, so CurrentValue may exceed MaxExperience.
            CurrentValue = currentValue.ScoreFromBonus;
        }
    }
}
