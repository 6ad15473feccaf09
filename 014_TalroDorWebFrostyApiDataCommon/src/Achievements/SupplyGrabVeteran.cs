/*
 * Tracks the SupplyGrab veteran achievement over a player's whole match history. ApplyProgress
 * stores the number of SupplyGrab wins in CurrentValue. CheckComplete grants the achievement once
 * that same count reaches 10, but only when it is evaluated for a SupplyGrab match.
 */
using System.Collections.Generic;
using System.Linq;

using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class SupplyGrabVeteran : MatchPlayerCollectionProgressAchievement
    {
        public SupplyGrabVeteran (SessionMode sessionMode)
            : base   (
                        sessionMode == SessionMode.Live ? AchievementType.SupplyGrabVeteran : AchievementType.HungerGamesVeteran,
                        sessionMode == SessionMode.Live ? AchievementCategoryType.SupplyGrab : AchievementCategoryType.HungerGames,
                        sessionMode == SessionMode.Live ? DisplayResources.SupplyGrabVeteranDescription : DisplayResources.HungerGamesVeteranDescription,
                        10,
                        sessionMode == SessionMode.Live ? AchievementType.SupplyGrabMatchPlayed : AchievementType.HungerGamesMatchPlayed,
                        0,
                        10,
                        sessionMode
                    )
        {
        }

        public override bool CheckComplete (IEnumerable<MatchPlayerTransportModel> playerMatches, GameModeType gameMode)
        {
            // Losses and entries from other modes are filtered out by each entry's own match mode.
            // So 12 SupplyGrab wins among 30 mixed matches gives 12 and completes, while 9 does
            // not.
            return gameMode == GameModeType.SupplyGrab ? playerMatches.Count(p => p.MatchTeam.Match.GameModeType == GameModeType.SupplyGrab && p.Winner) >= 10 : false;
        }

        public override void ApplyProgress (IEnumerable<MatchPlayerTransportModel> playerMatches)
        {
            // The count is not capped, so CurrentValue can pass 10. It is recomputed from the
            // whole sequence on each call rather than added to.
            CurrentValue = playerMatches.Count(p => p.MatchTeam.Match.GameModeType == GameModeType.SupplyGrab && p.Winner);
        }
    }
}
