/*
 * Tracks the Swat veteran achievement over a player's match history. ApplyProgress stores the
 * number of BombsAway wins in CurrentValue. CheckComplete grants the achievement when that count
 * reaches 10 while a BombsAway match is being evaluated.
 */
using System.Collections.Generic;
using System.Linq;

using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class SwatVeteran : MatchPlayerCollectionProgressAchievement
    {
        public SwatVeteran (SessionMode sessionMode)
            : base   (
                        sessionMode == SessionMode.Live ? AchievementType.SwatVeteran : AchievementType.BombsAwayVeteran,
                        AchievementCategoryType.BombsAway,
                        DisplayResources.SwatVeteranDescription,
                        10,
                        sessionMode == SessionMode.Live ? AchievementType.SwatMatchPlayed : AchievementType.BombsAwayMatchPlayed,
                        0,
                        10,
                        sessionMode
                    )
        {
        }

        public override bool CheckComplete (IEnumerable<MatchPlayerTransportModel> playerMatches, GameModeType gameMode)
        {
            // The mode argument only gates the check. The count filters each entry by its own
            // match's mode, so wins in other modes never count toward the 10.
            return gameMode == GameModeType.BombsAway ? playerMatches.Count(p => p.MatchTeam.Match.GameModeType == GameModeType.BombsAway && p.Winner) >= 10 : false;
        }

        public override void ApplyProgress (IEnumerable<MatchPlayerTransportModel> playerMatches)
        {
            // Recomputed from the whole sequence on each call and not capped at 10.
            CurrentValue = playerMatches.Count(p => p.MatchTeam.Match.GameModeType == GameModeType.BombsAway && p.Winner);
        }
    }
}
