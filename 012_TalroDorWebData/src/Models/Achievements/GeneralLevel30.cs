/*
 * Tracks the player's level toward 30, deriving it from the global ranking's Score through
 * PlayerScore.GetPlayerRank. The type is chosen by session mode.
 */
using TalroDor.Web.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.Data.Enums;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class GeneralLevel30 : GlobalPlayerRankingProgressAchievement
    {
        public GeneralLevel30(SessionMode sessionMode) : base(sessionMode == SessionMode.Tactical ? AchievementType.ReachLevel30 : AchievementType.PulseReachLevel30, AchievementCategoryType.General, DisplayResources.GeneralLevel30Description, 10, null, 0, 30, sessionMode)
        { }

        public override bool CheckComplete(GlobalPlayerRanking globalPlayerRanking, GameModeType gameMode)
        {
            return PlayerScore.GetPlayerRank(globalPlayerRanking.Score).Level >= 30;
        }

        public override void ApplyProgress(GlobalPlayerRanking globalPlayerRanking)
        {
            // Completion and progress go through the same rank lookup, so a score that ranks at
            // level 32 both completes the achievement and stores 32 unclamped.
            CurrentValue = PlayerScore.GetPlayerRank(globalPlayerRanking.Score).Level;
        }
    }
}
