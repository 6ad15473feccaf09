/*
 * Progress achievement counting league wins from 0 to 10: ApplyProgress stores how many of the
 * player's matches were UniversalBattleLeagueScoreTo1000 wins, and CheckComplete needs 10 such
 * wins while the current game mode is also that league mode.
 */
using System.Collections.Generic;
using System.Linq;
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class UblVeteran : MatchPlayerCollectionProgressAchievement
    {
        public UblVeteran(SessionMode sessionMode) : base(AchievementType.UblVeteran, AchievementCategoryType.WorldLeague, DisplayResources.UblVeteranDescription, 10, AchievementType.WorldLeagueGeorge, 0, 10, sessionMode)
        {
        }

        public override bool CheckComplete(IEnumerable<MatchPlayer> playerMatches, GameModeType gameMode)
        {
            if (gameMode == GameModeType.UniversalBattleLeagueScoreTo1000)
            {
                // Each match's own mode is read via MatchTeam.Match, so wins in other modes in the
                // history do not count.
                return playerMatches.Count(p => p.MatchTeam.Match.GameModeType == GameModeType.UniversalBattleLeagueScoreTo1000 && p.Winner) >= 10;
            }

            return false;
        }

        public override void ApplyProgress(IEnumerable<MatchPlayer> playerMatches)
        {
            // Same filter as CheckComplete; 12 league wins are stored as 10 by the clamping
            // setter.
            CurrentValue =
                playerMatches.Count(
                    p => p.MatchTeam.Match.GameModeType == GameModeType.UniversalBattleLeagueScoreTo1000 && p.Winner);
        }
    }
}
