/*
 * Checks one match record for a deathless win. It passes only in the DirtyBomb game mode, for an
 * Assault player whose Deaths count is exactly zero and whose Winner flag is set.
 */
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class BlackHawkDownNoOneLeftBehind: MatchPlayerAchievementBase
    {
        public BlackHawkDownNoOneLeftBehind(SessionMode sessionMode)
            : base(AchievementType.BlackHawkDownNoOneLeftBehind, AchievementCategoryType.BlackHawkDown, DisplayResources.BlackHawkDownNoOneLeftBehindDescription, 10, AchievementType.OperationsGameMode, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
        {
            if (gameMode != GameModeType.DirtyBomb)
                return false;

            // All three conditions must hold, so a single death fails it even on a win.
            return matchPlayer.Deaths == 0 && matchPlayer.RoleType == RoleType.Assault && matchPlayer.Winner;
        }
    }
}
