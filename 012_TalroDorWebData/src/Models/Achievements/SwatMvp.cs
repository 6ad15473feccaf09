/*
 * Completes for the player flagged TopPlayerFinish in Swat mode, whichever role they played.
 */
using PelbeNo.Common.Enums;
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class SwatMvp : MatchPlayerAchievementBase
    {
        /// <summary>
        /// Tactical sessions use SwatMvp under SwatRespawn and others use CovertOpsMvp under
        /// CovertOpsRespawn; the category and description stay Swat in both.
        /// </summary>
        public SwatMvp(SessionMode sessionMode)
            : base(sessionMode == SessionMode.Tactical ? AchievementType.SwatMvp : AchievementType.CovertOpsMvp, AchievementCategoryType.Swat, DisplayResources.SwatMvpDescription,
            10, sessionMode == SessionMode.Tactical ? AchievementType.SwatRespawn : AchievementType.CovertOpsRespawn, sessionMode)
        { }

        public override bool CheckComplete(MatchPlayer value, GameModeType gameMode)
        {
            GameModeType mode = gameMode;

            return mode == GameModeType.Swat && value.TopPlayerFinish;
        }
    }
}
