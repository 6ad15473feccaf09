/*
 * Counts the player's won matches whose own GameModeType is WhackAMole, completing at ten or more
 * and reporting the same count as progress. The game mode argument only gates completion. Each
 * match is filtered on its own mode, so wins in other modes are ignored.
 */
using System.Collections.Generic;
using System.Linq;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using static PelbeNo.Common.Languages.DisplayResources;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements;

public class WhackAMoleVeteran : MatchPlayerCollectionProgressAchievement
{
    public WhackAMoleVeteran(SessionMode sessionMode) : base(
        AchievementType.WhackAMoleVeteran,
        AchievementCategoryType.WhackAMole,
        WhackAMoleVeteranDescription,
        10,
        AchievementType.PlayedGameWhackAMole,
        0,
        10, sessionMode)
    {
    }

    public override bool CheckComplete(IEnumerable<MatchPlayerTransportModel> playerMatches, GameModeType gameMode)
    {
        if (gameMode != GameModeType.WhackAMole) return false;

        return playerMatches.Count(p =>
                   p.MatchTeam.Match.GameModeType == GameModeType.WhackAMole && p.Winner) >= 10;
    }

    public override void ApplyProgress(IEnumerable<MatchPlayerTransportModel> playerMatches)
    {
        // Unlike CheckComplete, progress is counted whatever game mode is being processed.
        CurrentValue = playerMatches.Count(p => p.MatchTeam.Match.GameModeType == GameModeType.WhackAMole && p.Winner);
    }
}
