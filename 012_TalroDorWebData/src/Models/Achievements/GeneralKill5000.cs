/*
 * Tracks a lifetime kill count from the global player ranking toward 5000, choosing the kill or
 * tag type and description by session mode. CheckComplete and ApplyProgress both read Kills, so
 * completion and progress agree.
 */
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.Data.Enums;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class GeneralKill5000 : GlobalPlayerRankingProgressAchievement
    {
        public GeneralKill5000(SessionMode sessionMode) : base(sessionMode == SessionMode.Tactical ? AchievementType.Kill5000 : AchievementType.Tag5000, AchievementCategoryType.General, sessionMode == SessionMode.Tactical ? DisplayResources.GeneralKill5000Description : DisplayResources.GeneralTag5000Description, 10, null, 0, 5000, sessionMode)
        { }

        public override bool CheckComplete(GlobalPlayerRanking globalPlayerRanking, GameModeType gameMode)
        {
            return globalPlayerRanking.Kills >= 5000;
        }

        public override void ApplyProgress(GlobalPlayerRanking globalPlayerRanking)
        {
            // Kills is stored without clamping, so 6000 kills sets CurrentValue to 6000, past the
            // 5000 passed to the base.
            CurrentValue = globalPlayerRanking.Kills;
        }
    }
}
