/*
 * Achievement completed when the player won a WhackAMole match with ShotsHitWhackAMole exactly
 * zero, so a win with a single hit fails. Other game modes return false before the player is read,
 * whatever their win or hit values.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using static PelbeNo.Common.Languages.DisplayResources;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements;

public class WhackAMoleOutOfWhack : MatchPlayerAchievementBase
{
    public WhackAMoleOutOfWhack(SessionMode sessionMode) : base(
        AchievementType.WhackAMoleOutOfWhack,
        AchievementCategoryType.WhackAMole,
        WhackAMoleOutOfWhackDescription,
        10,
        AchievementType.PlayedGameWhackAMole, sessionMode)
    {
    }

    public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
    {
        if (gameMode != GameModeType.WhackAMole) return false;

        return matchPlayer.Winner && matchPlayer.ShotsHitWhackAMole == 0;
    }
}
