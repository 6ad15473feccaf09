/*
 * Checks one match record in the Fides game mode. A Support player with at least 30 kills
 * completes it, and no win is needed.
 */
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class BorgAssimilation: MatchPlayerAchievementBase
    {
        /// <summary>
        /// Ranked selects BorgAssimilationLong and BorgLong; every other session mode selects the
        /// Short pair.
        /// </summary>
        public BorgAssimilation(SessionMode sessionMode)
            : base(sessionMode == SessionMode.Ranked ? AchievementType.BorgAssimilationLong : AchievementType.BorgAssimilationShort, 
                  AchievementCategoryType.Borg,
                  DisplayResources.BorgAssimilationDescription, 
                  10,
                  sessionMode == SessionMode.Ranked ? AchievementType.BorgLong : AchievementType.BorgShort, 
                  sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel value, GameModeType gameMode)
        {
            if (gameMode != GameModeType.Fides)
                return false;

            // The bound is inclusive: 30 kills passes and 29 fails.
            return value.RoleType == RoleType.Support && value.Kills >= 30;
        }
    }
}
