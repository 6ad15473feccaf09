/*
 * Tracks a general progress achievement toward a global ranking score of one million, with
 * separate Tactical and _NT achievement types chosen by session mode.
 */
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    /// <summary>
    /// GeneralScore1000000
    /// </summary>
    public class GeneralScore1000000 : GlobalPlayerRankingProgressAchievement
    {
        public GeneralScore1000000(Enums.SessionMode sessionMode) : base(
            sessionMode == Enums.SessionMode.Tactical ? AchievementType.GeneralScore1000000 : AchievementType.GeneralScore1000000_NT,
            AchievementCategoryType.General, DisplayResources.GeneralScore1000000Description, 50, maxValue: 1000000, sessionMode: sessionMode)
        {
        }

        /// <summary>
        /// The threshold literal here and the maxValue passed to the base must be kept equal, or
        /// the shown progress and the completion would disagree.
        /// </summary>
        public override bool CheckComplete(GlobalPlayerRanking globalPlayerRanking, GameModeType gameMode)
        {
            return globalPlayerRanking.Score >= 1000000;
        }

        public override void ApplyProgress(GlobalPlayerRanking globalPlayerRanking)
        {
            CurrentValue = globalPlayerRanking.Score;
        }
    }
}
