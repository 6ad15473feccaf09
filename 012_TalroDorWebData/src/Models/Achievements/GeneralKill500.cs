/*
 * Tracks a lifetime kill count from the global player ranking toward 500, choosing the kill or tag
 * type and description by session mode. CheckComplete and ApplyProgress both read Kills, so
 * completion and progress agree.
 */
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.Data.Enums;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class GeneralKill500 : GlobalPlayerRankingProgressAchievement
    {
        public GeneralKill500(SessionMode sessionMode) : base(sessionMode == SessionMode.Tactical ? AchievementType.Kill500 : AchievementType.Tag500, AchievementCategoryType.General, sessionMode == SessionMode.Tactical ? DisplayResources.GeneralKill500Description : DisplayResources.GeneralTag500Description, 10, null, 0, 500, sessionMode)
        { }

        public override bool CheckComplete(GlobalPlayerRanking globalPlayerRanking, GameModeType gameMode)
        {
            return globalPlayerRanking.Kills >= 500;
        }

        public override void ApplyProgress(GlobalPlayerRanking globalPlayerRanking)
        {
            // Kills is stored without clamping, so 600 kills sets CurrentValue to 600, past the
            // 500 passed to the base.
            CurrentValue = globalPlayerRanking.Kills;
        }
    }
}
