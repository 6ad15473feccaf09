/*
 * Awards an achievement for a global score of 1,000,000, using a separate achievement type in
 * corporate session mode, and reports the raw score as progress.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class GeneralScore1000000 : GlobalPlayerRankingProgressAchievement
    {
        /// <summary>
        /// Per the base constructor's signature, 50 is the score and 0 to 1000000 the progress
        /// range, matching the threshold below.
        /// </summary>
        public GeneralScore1000000(SessionMode sessionMode)
            : base(sessionMode == SessionMode.Corporate ? AchievementType.GeneralCorporateScore1000000 : AchievementType.GeneralScore1000000,
                AchievementCategoryType.GeneralAndFoundational,
                DisplayResources.GeneralScore1000000Description,
                50,
                default(AchievementType?),
                0,
                1000000,
                sessionMode)
        { }

        public override bool CheckComplete(GlobalPlayerRankingTransportModel globalPlayerRanking, GameModeType gameMode)
        {
            // The threshold is inclusive: a score of exactly 1000000 completes and 999999 does
            // not.
            return globalPlayerRanking.Score >= 1000000;
        }

        public override void ApplyProgress(GlobalPlayerRankingTransportModel globalPlayerRanking)
        {
            CurrentValue = globalPlayerRanking.Score;
        }
    }
}
