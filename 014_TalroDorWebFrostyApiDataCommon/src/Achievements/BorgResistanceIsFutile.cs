/*
 * Checks one match record in the Fides game mode. A winning Support player with at least 30
 * headshot hits completes it.
 */
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class BorgResistanceIsFutile: MatchPlayerAchievementBase
    {
        /// <summary>
        /// Ranked gives BorgResistanceIsFutileLong and BorgLong; every other session mode gives the
        /// Short pair.
        /// </summary>
        public BorgResistanceIsFutile(SessionMode sessionMode)
            : base(sessionMode == SessionMode.Ranked ? AchievementType.BorgResistanceIsFutileLong : AchievementType.BorgResistanceIsFutileShort, 
                  AchievementCategoryType.Borg,
                  DisplayResources.BorgResistanceIsFutileDescription, 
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

            // This counts ShotsHitHeadshot, not ShotsHit or Kills. For example, 30 headshot hits
            // on a loss still fails because Winner is false.
            return value.RoleType == RoleType.Support && value.Winner && value.ShotsHitHeadshot >= 30;
        }
    }
}
