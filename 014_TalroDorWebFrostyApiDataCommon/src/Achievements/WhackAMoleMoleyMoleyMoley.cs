/*
 * Achievement completed in a WhackAMole match when the player's ShotsHitWhackAMole reaches three
 * or more. Any other game mode returns false before the stats are read. The constructor passes the
 * achievement type, its WhackAMole category, the description resource and PlayedGameWhackAMole to
 * the base.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using static PelbeNo.Common.Languages.DisplayResources;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements;

public class WhackAMoleMoleyMoleyMoley : MatchPlayerAchievementBase
{
    public WhackAMoleMoleyMoleyMoley(SessionMode sessionMode) : base(
        AchievementType.WhackAMoleMoleyMoleyMoley,
        AchievementCategoryType.WhackAMole,
        WhackAMoleMoleyMoleyMoleyDescription,
        10,
        AchievementType.PlayedGameWhackAMole, sessionMode)
    {
    }

    public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
    {
        if (gameMode != GameModeType.WhackAMole) return false;

        return matchPlayer.ShotsHitWhackAMole >= 3;
    }
}
