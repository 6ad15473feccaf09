/*
 * Grants an achievement from one match record. It is met only when the match ran in the DirtyBomb
 * game mode and the player, in the Assault role, scored at least 17 kills.
 */
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class BlackHawkDownImOnSeventeen: MatchPlayerAchievementBase
    {
        public BlackHawkDownImOnSeventeen(SessionMode sessionMode)
            : base(AchievementType.BlackHawkDownImOnSeventeen, AchievementCategoryType.BlackHawkDown, DisplayResources.BlackHawkDownImOnSeventeenDescription, 10, AchievementType.OperationsGameMode, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel matchPlayer,
            GameModeType gameMode)
        {
            if (gameMode != GameModeType.DirtyBomb)
                return false;

            // Both bounds are inclusive, so 17 kills qualifies and 16 does not.
            return matchPlayer.Kills >= 17 && matchPlayer.RoleType == RoleType.Assault;
        }
    }
}
