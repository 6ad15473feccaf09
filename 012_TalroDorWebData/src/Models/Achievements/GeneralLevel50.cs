/*
 * Tracks the player's level toward 50, deriving it from the global ranking's Score through
 * PlayerScore.GetPlayerRank. The type is chosen by session mode.
 */
using TalroDor.Web.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.Data.Enums;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class GeneralLevel50 : GlobalPlayerRankingProgressAchievement
    {
        public GeneralLevel50(SessionMode sessionMode) : base(sessionMode == SessionMode.Tactical ? AchievementType.ReachLevel50 : AchievementType.PulseReachLevel50, AchievementCategoryType.General, DisplayResources.GeneralLevel50Description, 10, null, 0, 50, sessionMode)
        { }

        public override bool CheckComplete(GlobalPlayerRanking globalPlayerRanking, GameModeType gameMode)
        {
            return PlayerScore.GetPlayerRank(globalPlayerRanking.Score).Level >= 50;
        }

        public override void ApplyProgress(GlobalPlayerRanking globalPlayerRanking)
        {
            // Completion and progress go through the same rank lookup, so a score that ranks at
            // level 52 both completes the achievement and stores 52 unclamped.
            CurrentValue = PlayerScore.GetPlayerRank(globalPlayerRanking.Score).Level;
        }
    }
}
