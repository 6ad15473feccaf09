/*
 * Tracks total kills from the player's global ranking toward ten thousand. ApplyProgress copies
 * the kill count into CurrentValue and CheckComplete tests the same count, so progress and
 * completion agree. Solo uses the kill type and description, and any other mode uses the tag
 * variants.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class GeneralKill10000 : GlobalPlayerRankingProgressAchievement
    {
        public GeneralKill10000(SessionMode sessionMode) : base(sessionMode == SessionMode.Solo ? AchievementType.GeneralKill10000 : AchievementType.GeneralTag10000, AchievementCategoryType.General, sessionMode == SessionMode.Solo ? DisplayResources.GeneralKill10000Description : DisplayResources.GeneralTag10000Description, 10, null, 0, 10000, sessionMode)
        {
        }

        public override bool CheckComplete(GlobalPlayerRankingTransportModel globalPlayerRanking, GameModeType gameMode)
        {
            // Exactly 10000 kills completes it, while 9999 does not.
            return globalPlayerRanking.Kills >= 10000;
        }

        public override void ApplyProgress(GlobalPlayerRankingTransportModel globalPlayerRanking)
        {
            // The count is stored unclamped, so 12000 kills gives a CurrentValue of 12000.
            CurrentValue = globalPlayerRanking.Kills;
        }
    }
}
