/*
 * Defines a ranking-based progress achievement completed at 100 kills, whose type and description
 * switch between kill and tag variants by session mode.
 */
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class GeneralKill100 : GlobalPlayerRankingProgressAchievement
    {
        /// <summary>
        /// Tactical picks the kill type and description; any other mode, including None or combined
        /// flags, picks the tag ones. Score is 10, with no parent and a progress range of 0 to 100.
        /// </summary>
        public GeneralKill100(SessionMode sessionMode) : base(sessionMode == SessionMode.Tactical ? AchievementType.EaseOfUseKill100 : AchievementType.EaseOfUseTag100, AchievementCategoryType.General, sessionMode == SessionMode.Tactical ? DisplayResources.GeneralKill100Description : DisplayResources.GeneralTag100Description, 10, null, 0, 100, sessionMode)
        {
        }

        public override bool CheckComplete(GlobalPlayerRanking globalPlayerRanking, GameModeType gameMode)
        {
            return globalPlayerRanking.Kills >= 100;
        }

        public override void ApplyProgress(GlobalPlayerRanking globalPlayerRanking)
        {
            // The CurrentValue setter clamps into 0 to 100, so 150 kills stores 100.
            CurrentValue = globalPlayerRanking.Kills;
        }
    }
}
