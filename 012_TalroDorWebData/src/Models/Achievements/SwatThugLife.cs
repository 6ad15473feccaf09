/*
 * Completes for a winner in Swat mode who played the Terrorist role and never died.
 */
using PelbeNo.Common.Enums;
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class SwatThugLife : MatchPlayerAchievementBase
    {
        public SwatThugLife(SessionMode sessionMode)
            : base(sessionMode == SessionMode.Tactical ? AchievementType.SwatThugLife : AchievementType.CovertOpsThugLife, AchievementCategoryType.Swat, DisplayResources.SwatThugLifeDescription,
            10, sessionMode == SessionMode.Tactical ? AchievementType.SwatRespawn : AchievementType.CovertOpsRespawn, sessionMode)
        { }

        public override bool CheckComplete(MatchPlayer value, GameModeType gameMode)
        {
            GameModeType mode = gameMode;

            // All four conditions must hold. A Terrorist winner with one death fails, and so does
            // a winner in the Swat role with no deaths.
            return mode == GameModeType.Swat && value.Winner && value.Deaths == 0 && value.RoleType == RoleType.Terrorist;
        }
    }
}
