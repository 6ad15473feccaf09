/*
 * Tracks total kills from the player's global ranking toward one hundred. ApplyProgress copies the
 * kill count into CurrentValue and CheckComplete tests the same count, so progress and completion
 * read one source. Solo uses the kill type and description, and any other mode uses the tag
 * variants.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class GeneralKill100 : GlobalPlayerRankingProgressAchievement
    {
        public GeneralKill100(SessionMode sessionMode) : base(sessionMode == SessionMode.Solo ? AchievementType.GeneralKill100 : AchievementType.GeneralTag100, AchievementCategoryType.General, sessionMode == SessionMode.Solo ? DisplayResources.GeneralKill100Description : DisplayResources.GeneralTag100Description, 10, null, 0, 100, sessionMode)
        {
        }

        public override bool CheckComplete(GlobalPlayerRankingTransportModel globalPlayerRanking, GameModeType gameMode)
        {
            // Exactly 100 kills completes it, while 99 does not.
            return globalPlayerRanking.Kills >= 100;
        }

        public override void ApplyProgress(GlobalPlayerRankingTransportModel globalPlayerRanking)
        {
            // The count is stored unclamped, so 150 kills gives a CurrentValue of 150.
            CurrentValue = globalPlayerRanking.Kills;
        }
    }
}
