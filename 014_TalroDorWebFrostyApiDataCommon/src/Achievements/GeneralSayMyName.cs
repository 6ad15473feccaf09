/*
 * Awards an achievement once the rank level that PlayerScore.GetPlayerRank derives from a player's
 * global ranking score reaches 25, and reports that level as progress. The completion check and
 * the progress update use the same conversion, so they agree on the level.
 */
using TalroDor.Web.Common;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class GeneralSayMyName : GlobalPlayerRankingProgressAchievement
    {
        /// <summary>
        /// Per the base constructor's signature, 20 is the score and 0 to 25 the progress range;
        /// the 25 maximum matches the level threshold checked below.
        /// </summary>
        public GeneralSayMyName(SessionMode sessionMode)
            : base(AchievementType.GeneralSayMyName,
                AchievementCategoryType.GeneralAndFoundational,
                DisplayResources.GeneralSayMyNameDescription,
                20,
                default(AchievementType?),
                0,
                25,
                sessionMode)
        { }

        public override bool CheckComplete(GlobalPlayerRankingTransportModel globalPlayerRanking, GameModeType gameMode)
        {
            return PlayerScore.GetPlayerRank(globalPlayerRanking.Score).Level >= 25;
        }

        public override void ApplyProgress(GlobalPlayerRankingTransportModel globalPlayerRanking)
        {
            CurrentValue = PlayerScore.GetPlayerRank(globalPlayerRanking.Score).Level;
        }
    }
}
