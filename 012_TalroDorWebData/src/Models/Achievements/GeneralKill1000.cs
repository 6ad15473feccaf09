/*
 * Tracks a lifetime kill count from the global player ranking toward 1000, choosing the kill or
 * tag type and description by session mode. CheckComplete and ApplyProgress both read Kills, so
 * completion and progress rest on one figure.
 */
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.Data.Enums;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class GeneralKill1000 : GlobalPlayerRankingProgressAchievement
    {
        public GeneralKill1000(SessionMode sessionMode) : base(sessionMode == SessionMode.Tactical ? AchievementType.Kill1000 : AchievementType.Tag1000, AchievementCategoryType.General, sessionMode == SessionMode.Tactical ? DisplayResources.GeneralKill1000Description : DisplayResources.GeneralTag1000Description, 10, null, 0, 1000, sessionMode)
        { }

        public override bool CheckComplete(GlobalPlayerRanking globalPlayerRanking, GameModeType gameMode)
        {
            return globalPlayerRanking.Kills >= 1000;
        }

        public override void ApplyProgress(GlobalPlayerRanking globalPlayerRanking)
        {
            // Kills is stored without clamping, so 1200 kills sets CurrentValue to 1200, past the
            // 1000 passed to the base.
            CurrentValue = globalPlayerRanking.Kills;
        }
    }
}
