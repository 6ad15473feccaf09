/*
 * Awards a Borg achievement to a winning Alpha-role player who landed at least 20 shots. In
 * Tactical session mode the constructor picks the Tactical achievement type and the Tactical
 * parent.
 */
using TalroDor.Web.Data.Enums;
using TalroDor.Web.Data.Models;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class BorgNotToday : MatchPlayerAchievementBase
    {
        public BorgNotToday(SessionMode sessionMode) : base(sessionMode == SessionMode.Tactical ? AchievementType.BorgNotTodayTactical : AchievementType.BorgNotToday, AchievementCategoryType.Borg, DisplayResources.BorgNotTodayDescription, 10, sessionMode == SessionMode.Tactical ? AchievementType.BorgTactical : AchievementType.Borg, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer value, GameModeType gameMode)
        {
            // Any other game mode fails here, before the player's stats are read.
            if (gameMode != GameModeType.Borg)
                return false;

            return value.Winner && value.RoleType == RoleType.Alpha && value.ShotsHit >= 20;
        }
    }
}
