/*
 * Awards a level achievement by turning a player's global ranking Score into a rank level through
 * PlayerScore. It completes once that level reaches 40. The completion check and the progress both
 * derive the level the same way, so the two stay consistent.
 */
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.Common;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class GeneralLevel40 : GlobalPlayerRankingProgressAchievement
    {
        public GeneralLevel40(SessionMode sessionMode) 
            : base(sessionMode == SessionMode.Tag ? AchievementType.GeneralTagLevel40 : AchievementType.GeneralLevel40, 
                AchievementCategoryType.General, DisplayResources.GeneralLevel40Description, 
                10, null, 0, 40, sessionMode)
        {
        }

        /// <summary>
        /// The level is recomputed from Score on every call rather than read from the ranking, and
        /// level 40 itself completes.
        /// </summary>
        public override bool CheckComplete(GlobalPlayerRankingTransportModel globalPlayerRanking, GameModeType gameMode)
        {
            return PlayerScore.GetPlayerRank(globalPlayerRanking.Score).Level >= 40;
        }

        public override void ApplyProgress(GlobalPlayerRankingTransportModel globalPlayerRanking)
        {
            // CurrentValue holds the derived level, not the score, so it lines up with the 40
            // given to the base constructor.
            CurrentValue = PlayerScore.GetPlayerRank(globalPlayerRanking.Score).Level;
        }
    }
}
