/*
 * Checks one match record. In the DirtyBomb game mode, a Support player with any kill completes
 * it, whether or not the match was won.
 */
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class BlackHawkDownThisIsMySafety: MatchPlayerAchievementBase
    {
        public BlackHawkDownThisIsMySafety(SessionMode sessionMode)
            : base(AchievementType.BlackHawkDownThisIsMySafety, AchievementCategoryType.BlackHawkDown, DisplayResources.BlackHawkDownThisIsMySafetyDescription, 10, AchievementType.OperationsGameMode, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel matchPlayer,
            GameModeType gameMode)
        {
            if (gameMode != GameModeType.DirtyBomb)
                return false;

            // Kills > 0 means a single kill is enough; Assault players never qualify here.
            return matchPlayer.Kills > 0 && matchPlayer.RoleType == RoleType.Support;
        }
    }
}
