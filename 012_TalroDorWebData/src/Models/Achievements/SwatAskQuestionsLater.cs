/*
 * Completes for a player in Swat mode who played the Swat role and got five or more kills.
 */
using PelbeNo.Common.Enums;
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class SwatAskQuestionsLater : MatchPlayerAchievementBase
    {
        /// <summary>
        /// Only the type and the parent depend on the session mode; the category and description
        /// are the Swat ones for both.
        /// </summary>
        public SwatAskQuestionsLater(SessionMode sessionMode)
            : base(sessionMode == SessionMode.Tactical ? AchievementType.SwatAskQuestionsLater : AchievementType.CovertOpsAskQuestionsLater, AchievementCategoryType.Swat, DisplayResources.SwatAskQuestionsLaterDescription,
            10, sessionMode == SessionMode.Tactical ? AchievementType.SwatRespawn : AchievementType.CovertOpsRespawn, sessionMode)
        { }

        public override bool CheckComplete(MatchPlayer value, GameModeType gameMode)
        {
            GameModeType mode = gameMode;

            // RoleType must be Swat, so a Terrorist with five kills in the same match does not
            // qualify.
            return mode == GameModeType.Swat && value.RoleType == RoleType.Swat && value.Kills >= 5;
        }
    }
}
