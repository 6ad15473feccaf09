/*
 * Completes for any winner when the game mode is Swat.
 */
using PelbeNo.Common.Enums;
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class SwatVictory : MatchPlayerAchievementBase
    {
        /// <summary>
        /// The session mode picks SwatVictory with parent SwatRespawn for Tactical and
        /// CovertOpsVictory with parent CovertOpsRespawn otherwise; category and description do not
        /// change.
        /// </summary>
        public SwatVictory(SessionMode sessionMode)
            : base(sessionMode == SessionMode.Tactical ? AchievementType.SwatVictory : AchievementType.CovertOpsVictory, AchievementCategoryType.Swat, DisplayResources.SwatVictoryDescription,
            10, sessionMode == SessionMode.Tactical ? AchievementType.SwatRespawn : AchievementType.CovertOpsRespawn, sessionMode)
        { }

        public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameMode)
        {
            GameModeType mode = gameMode;

            // Modes other than Swat return before the player is read.
            if (mode != GameModeType.Swat)
                return false;

            return matchPlayer.Winner;
        }
    }
}
