/*
 * Tracks a lifetime kill count from the global player ranking toward 2500, choosing the kill or
 * tag type and description by session mode. CheckComplete and ApplyProgress both read Kills, so
 * completion and progress agree.
 */
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.Data.Enums;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class GeneralKill2500 : GlobalPlayerRankingProgressAchievement
    {
        public GeneralKill2500(SessionMode sessionMode) : base(sessionMode == SessionMode.Tactical ? AchievementType.Kill2500 : AchievementType.Tag2500, AchievementCategoryType.General, sessionMode == SessionMode.Tactical ? DisplayResources.GeneralKill2500Description : DisplayResources.GeneralTag2500Description, 10, null, 0, 2500, sessionMode)
        { }

        public override bool CheckComplete(GlobalPlayerRanking globalPlayerRanking, GameModeType gameMode)
        {
            return globalPlayerRanking.Kills >= 2500;
        }

        public override void ApplyProgress(GlobalPlayerRanking globalPlayerRanking)
        {
            // Kills is stored without clamping, so 3000 kills sets CurrentValue to 3000, past the
            // 2500 passed to the base.
            CurrentValue = globalPlayerRanking.Kills;
        }
    }
}
