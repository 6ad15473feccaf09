/*
 * Achievement completed in a WhackAMole match in which the player has TopPlayerFinish set. For any
 * other game mode it returns false without reading the player. This class only reads the flag and
 * does not itself decide who finished on top.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using static PelbeNo.Common.Languages.DisplayResources;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements;

public class WhackAMoleMvp : MatchPlayerAchievementBase
{
    public WhackAMoleMvp(SessionMode sessionMode) : base(
        AchievementType.WhackAMoleMvp,
        AchievementCategoryType.WhackAMole,
        WhackAMoleMvpDescription,
        10,
        AchievementType.PlayedGameWhackAMole, sessionMode)
    {
    }

    public override bool CheckComplete(MatchPlayerTransportModel value, GameModeType gameMode)
    {
        if (gameMode != GameModeType.WhackAMole) return false;

        return value.TopPlayerFinish;
    }
}
