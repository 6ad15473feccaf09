/*
 * Awards a Borg achievement to any Bravo-role player on the winning side, with no stat threshold.
 * Tactical session mode picks the Tactical type and Tactical parent.
 */
using TalroDor.Web.Data.Enums;
using TalroDor.Web.Data.Models;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class BorgTheCollective : MatchPlayerAchievementBase
    {
        public BorgTheCollective(SessionMode sessionMode) : base(sessionMode == SessionMode.Tactical ? AchievementType.BorgTheCollectiveTactical : AchievementType.BorgTheCollective, AchievementCategoryType.Borg, DisplayResources.BorgTheCollectiveDescription, 10, sessionMode == SessionMode.Tactical ? AchievementType.BorgTactical : AchievementType.Borg, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer value, GameModeType gameMode)
        {
            if (gameMode != GameModeType.Borg)
                return false;

            // Role and win status are the only tests, so every winning Bravo player in a Borg
            // match qualifies.
            return value.RoleType == RoleType.Bravo && value.Winner;
        }
    }
}
