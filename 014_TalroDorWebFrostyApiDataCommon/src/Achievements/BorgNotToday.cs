/*
 * Checks one match record in the Fides game mode. It needs a win, the Assault role and at least 20
 * shots hit.
 */
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class BorgNotToday: MatchPlayerAchievementBase
    {
        /// <summary>
        /// Ranked selects BorgNotTodayLong with BorgLong; other session modes select the Short
        /// pair.
        /// </summary>
        public BorgNotToday(SessionMode sessionMode)
            : base(sessionMode == SessionMode.Ranked ? AchievementType.BorgNotTodayLong : AchievementType.BorgNotTodayShort, 
                  AchievementCategoryType.Borg,
                  DisplayResources.BorgNotTodayDescription, 
                  10,
                  sessionMode == SessionMode.Ranked ? AchievementType.BorgLong : AchievementType.BorgShort, 
                  sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel value,
            GameModeType gameMode)
        {
            if (gameMode != GameModeType.Fides)
                return false;

            // All three conditions must hold, so 20 hits on a loss, or as Support, fails.
            return value.Winner && value.RoleType == RoleType.Assault && value.ShotsHit >= 20;
        }
    }
}
