/*
 * Progress achievement driven by a player's global ranking. PlayerScore.GetPlayerRank turns the
 * ranking's Score into a rank, and that rank's Level is both the progress value and the completion
 * test. Progress runs from 0 to 25, and the General type is used in every session mode.
 */
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.Common;
using TalroDor.Web.Data.Enums;

namespace TalroDor.Web.Data.Models.Achievements
{
    // ReSharper disable once UnusedMember.Global
    public class GeneralSayMyName : GlobalPlayerRankingProgressAchievement
    {
        public GeneralSayMyName(SessionMode sessionMode) : base(AchievementType.GeneralSayMyName, AchievementCategoryType.Chasing, DisplayResources.GeneralSayMyNameDescription, 20,
            new AchievementType?(), 0, 25, sessionMode)
        {
        }

        public override bool CheckComplete(GlobalPlayerRanking globalPlayerRanking, GameModeType gameMode)
        {
            // Uses the same rank lookup as ApplyProgress, so completion and CurrentValue reaching
            // 25 happen together.
            return PlayerScore.GetPlayerRank(globalPlayerRanking.Score).Level >= 25;
        }

        public override void ApplyProgress(GlobalPlayerRanking globalPlayerRanking)
        {
            CurrentValue = PlayerScore.GetPlayerRank(globalPlayerRanking.Score).Level;
        }
    }
}
