/*
 * Tracks a lifetime kill count from the global player ranking toward 10000, choosing the kill or
 * tag type and description by session mode. CheckComplete and ApplyProgress both read Kills, so
 * completion and progress agree.
 */
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.Data.Enums;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class GeneralKill10000 : GlobalPlayerRankingProgressAchievement
    {
        public GeneralKill10000(SessionMode sessionMode) : base(sessionMode == SessionMode.Tactical ? AchievementType.Kill10000 : AchievementType.Tag10000, AchievementCategoryType.General, sessionMode == SessionMode.Tactical ? DisplayResources.GeneralKill10000Description : DisplayResources.GeneralTag10000Description, 10, null, 0, 10000, sessionMode)
        { }

        public override bool CheckComplete(GlobalPlayerRanking globalPlayerRanking, GameModeType gameMode)
        {
            return globalPlayerRanking.Kills >= 10000;
        }

        public override void ApplyProgress(GlobalPlayerRanking globalPlayerRanking)
        {
            // Kills is stored without clamping, so 12000 kills sets CurrentValue to 12000, past
            // the 10000 passed to the base.
            CurrentValue = globalPlayerRanking.Kills;
        }
    }
}
