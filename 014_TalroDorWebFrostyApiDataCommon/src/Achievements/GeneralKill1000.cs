/*
 * Tracks total kills from the player's global ranking toward one thousand. ApplyProgress copies
 * the kill count into CurrentValue and CheckComplete tests the same count, so both read one
 * source. Solo uses the kill type and description, and any other mode uses the tag variants.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class GeneralKill1000 : GlobalPlayerRankingProgressAchievement
    {
        public GeneralKill1000(SessionMode sessionMode) : base(sessionMode == SessionMode.Solo ? AchievementType.GeneralKill1000 : AchievementType.GeneralTag1000, AchievementCategoryType.General, sessionMode == SessionMode.Solo ? DisplayResources.GeneralKill1000Description : DisplayResources.GeneralTag1000Description, 10, null, 0, 1000, sessionMode)
        {
        }

        public override bool CheckComplete(GlobalPlayerRankingTransportModel globalPlayerRanking, GameModeType gameMode)
        {
            // Exactly 1000 kills completes it, while 999 does not.
            return globalPlayerRanking.Kills >= 1000;
        }

        public override void ApplyProgress(GlobalPlayerRankingTransportModel globalPlayerRanking)
        {
            // The count is stored unclamped, so 1500 kills gives a CurrentValue of 1500.
            CurrentValue = globalPlayerRanking.Kills;
        }
    }
}
