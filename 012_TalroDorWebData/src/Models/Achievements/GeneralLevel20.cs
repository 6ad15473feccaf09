/*
 * Tracks the player's level toward 20, deriving it from the global ranking's Score through
 * PlayerScore.GetPlayerRank. The type is chosen by session mode.
 */
using TalroDor.Web.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.Data.Enums;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class GeneralLevel20 : GlobalPlayerRankingProgressAchievement
    {
        public GeneralLevel20(SessionMode sessionMode) : base(sessionMode == SessionMode.Tactical ? AchievementType.ReachLevel20 : AchievementType.PulseReachLevel20, AchievementCategoryType.General, DisplayResources.GeneralLevel20Description, 10, null, 0, 20, sessionMode)
        { }

        public override bool CheckComplete(GlobalPlayerRanking globalPlayerRanking, GameModeType gameMode)
        {
            return PlayerScore.GetPlayerRank(globalPlayerRanking.Score).Level >= 20;
        }

        public override void ApplyProgress(GlobalPlayerRanking globalPlayerRanking)
        {
            // Completion and progress go through the same rank lookup, so a score that ranks at
            // level 22 both completes the achievement and stores 22 unclamped.
            CurrentValue = PlayerScore.GetPlayerRank(globalPlayerRanking.Score).Level;
        }
    }
}
