/*
 * Awards a Borg achievement to a winning Bravo-role player with at least 30 headshot hits.
 * Tactical session mode picks the Tactical type and Tactical parent instead of the standard pair.
 */
using TalroDor.Web.Data.Enums;
using TalroDor.Web.Data.Models;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class BorgResistanceIsFutile : MatchPlayerAchievementBase
    {
        public BorgResistanceIsFutile(SessionMode sessionMode) : base(sessionMode == SessionMode.Tactical ? AchievementType.BorgResistanceIsFutileTactical : AchievementType.BorgResistanceIsFutile, AchievementCategoryType.Borg, DisplayResources.BorgResistanceIsFutileDescription, 10, sessionMode == SessionMode.Tactical ? AchievementType.BorgTactical : AchievementType.Borg, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer value, GameModeType gameMode)
        {
            if (gameMode != GameModeType.Borg)
                return false;

            // All three conditions must hold, so 30 headshots by a losing Bravo player, or by an
            // Alpha player, do not count.
            return value.RoleType == RoleType.Bravo && value.Winner && value.ShotsHitHeadshot >= 30;
        }
    }
}
