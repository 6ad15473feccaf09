/*
 * Awards a kill-count achievement from a player's global ranking record. It completes once the
 * lifetime Kills total reaches 2500. The session mode chooses which achievement type the instance
 * reports as, so one class serves both modes.
 */
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class GeneralKill2500 : GlobalPlayerRankingProgressAchievement
    {
        public GeneralKill2500(SessionMode sessionMode) 
            : base(sessionMode == SessionMode.Tag ? AchievementType.GeneralTag2500 : AchievementType.GeneralKill2500, 
                AchievementCategoryType.General, sessionMode == SessionMode.Tag ? DisplayResources.GeneralKill2500Description : DisplayResources.GeneralTag2500Description, 
                10, null, 0, 2500, sessionMode)
        {
        }

        /// <summary>
        /// Completion is a plain threshold on the ranking's Kills, and 2500 itself counts: 2499
        /// fails and 2500 passes.
        /// </summary>
        public override bool CheckComplete(GlobalPlayerRankingTransportModel globalPlayerRanking, GameModeType gameMode)
        {
            return globalPlayerRanking.Kills >= 2500;
        }

        public override void ApplyProgress(GlobalPlayerRankingTransportModel globalPlayerRanking)
        {
            // Progress copies the raw kill total without capping, so 3000 kills reports 3000
            // against the 2500 target given to the base constructor.
            CurrentValue = globalPlayerRanking.Kills;
        }
    }
}
