/*
 * Awards a kill-count achievement from a player's global ranking record. It completes once the
 * lifetime Kills total reaches 5000. The session mode chooses which achievement type the instance
 * reports as, so one class serves both modes.
 */
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class GeneralKill5000 : GlobalPlayerRankingProgressAchievement
    {
        public GeneralKill5000(SessionMode sessionMode) 
            : base(sessionMode == SessionMode.Tag ? AchievementType.GeneralTag5000 : AchievementType.GeneralKill5000, 
                AchievementCategoryType.General, sessionMode == SessionMode.Tag ? DisplayResources.GeneralKill5000Description : DisplayResources.GeneralTag5000Description, 
                10, null, 0, 5000, sessionMode)
        {
        }

        /// <summary>
        /// Completion is a plain threshold on the ranking's Kills, and 5000 itself counts: 4999
        /// fails and 5000 passes.
        /// </summary>
        public override bool CheckComplete(GlobalPlayerRankingTransportModel globalPlayerRanking, GameModeType gameMode)
        {
            return globalPlayerRanking.Kills >= 5000;
        }

        public override void ApplyProgress(GlobalPlayerRankingTransportModel globalPlayerRanking)
        {
            // Progress copies the raw kill total without capping, so 6000 kills reports 6000
            // against the 5000 target given to the base constructor.
            CurrentValue = globalPlayerRanking.Kills;
        }
    }
}
