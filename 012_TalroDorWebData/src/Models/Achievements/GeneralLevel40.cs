/*
 * Tracks the player's level toward 40, deriving it from the global ranking's Score through
 * PlayerScore.GetPlayerRank. The type is chosen by session mode.
 */
using TalroDor.Web.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.Data.Enums;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class GeneralLevel40 : GlobalPlayerRankingProgressAchievement
    {
        public GeneralLevel40(SessionMode sessionMode) : base(sessionMode == SessionMode.Tactical ? AchievementType.ReachLevel40 : AchievementType.PulseReachLevel40, AchievementCategoryType.General, DisplayResources.GeneralLevel40Description, 10, null, 0, 40, sessionMode)
        { }

        public override bool CheckComplete(GlobalPlayerRanking globalPlayerRanking, GameModeType gameMode)
        {
            return PlayerScore.GetPlayerRank(globalPlayerRanking.Score).Level >= 40;
        }

        public override void ApplyProgress(GlobalPlayerRanking globalPlayerRanking)
        {
            // Completion and progress go through the same rank lookup, so a score that ranks at
            // level 42 both completes the achievement and stores 42 unclamped.
            CurrentValue = PlayerScore.GetPlayerRank(globalPlayerRanking.Score).Level;
        }
    }
}
