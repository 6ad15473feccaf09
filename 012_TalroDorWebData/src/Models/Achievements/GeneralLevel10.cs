/*
 * Tracks the player's level toward 10, deriving it from the global ranking's Score through
 * PlayerScore.GetPlayerRank. The type is chosen by session mode.
 */
using TalroDor.Web.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.Data.Enums;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class GeneralLevel10 : GlobalPlayerRankingProgressAchievement
    {
        public GeneralLevel10(SessionMode sessionMode) : base(sessionMode == SessionMode.Tactical ? AchievementType.ReachLevel10 : AchievementType.PulseReachLevel10, AchievementCategoryType.General, DisplayResources.GeneralLevel10Description, 10, null, 0, 10, sessionMode)
        { }

        public override bool CheckComplete(GlobalPlayerRanking globalPlayerRanking, GameModeType gameMode)
        {
            return PlayerScore.GetPlayerRank(globalPlayerRanking.Score).Level >= 10;
        }

        public override void ApplyProgress(GlobalPlayerRanking globalPlayerRanking)
        {
            // Completion and progress go through the same rank lookup, so a score that ranks at
            // level 12 both completes the achievement and stores 12 unclamped.
            CurrentValue = PlayerScore.GetPlayerRank(globalPlayerRanking.Score).Level;
        }
    }
}
