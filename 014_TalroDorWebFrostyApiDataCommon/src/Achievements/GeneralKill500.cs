/*
 * Awards a kill-count achievement from a player's global ranking record. It completes once the
 * lifetime Kills total reaches 500. The session mode chooses which achievement type the instance
 * reports as, so one class serves both modes.
 */
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class GeneralKill500 : GlobalPlayerRankingProgressAchievement
    {
        public GeneralKill500(SessionMode sessionMode) 
            : base(sessionMode == SessionMode.Tag ? AchievementType.GeneralTag500 : AchievementType.GeneralKill500, 
                AchievementCategoryType.General, sessionMode == SessionMode.Tag ? DisplayResources.GeneralKill500Description : DisplayResources.GeneralTag500Description, 
                10, null, 0, 500, sessionMode)
        {
        }

        /// <summary>
        /// Completion is a plain threshold on the ranking's Kills, and 500 itself counts: 499 fails
        /// and 500 passes.
        /// </summary>
        public override bool CheckComplete(GlobalPlayerRankingTransportModel globalPlayerRanking, GameModeType gameMode)
        {
            return globalPlayerRanking.Kills >= 500;
        }

        public override void ApplyProgress(GlobalPlayerRankingTransportModel globalPlayerRanking)
        {
            // Progress copies the raw kill total without capping, so 800 kills reports 800 against
            // the 500 target given to the base constructor.
            CurrentValue = globalPlayerRanking.Kills;
        }
    }
}
