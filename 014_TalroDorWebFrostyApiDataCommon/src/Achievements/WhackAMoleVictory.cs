/*
 * Achievement completed for any won WhackAMole match; it returns the player's Winner flag. Other
 * game modes return false before the flag is read. It shares its category and PlayedGameWhackAMole
 * argument with the other WhackAMole achievements.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using static PelbeNo.Common.Languages.DisplayResources;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements;

public class WhackAMoleVictory : MatchPlayerAchievementBase
{
    public WhackAMoleVictory(SessionMode sessionMode) : base(
        AchievementType.WhackAMoleVictory,
        AchievementCategoryType.WhackAMole,
        WhackAMoleVictoryDescription,
        10,
        AchievementType.PlayedGameWhackAMole, sessionMode)
    {
    }

    public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
    {
        if (gameMode != GameModeType.WhackAMole) return false;

        return matchPlayer.Winner;
    }
}
