/*
 * Counts SupplyGrab wins across a player's match history. ApplyProgress writes the count to
 * CurrentValue, and CheckComplete requires at least ten, in line with the 0 to 10 range given to
 * the base. Tactical sessions use SupplyGrab identifiers and other session modes use HungerGames
 * ones.
 */
using System.Linq;
using PelbeNo.Common.Enums;
using TalroDor.Web.Data.Enums;
using System.Collections.Generic;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class SupplyGrabVeteran : MatchPlayerCollectionProgressAchievement
    {
        public SupplyGrabVeteran(SessionMode sessionMode)
            : base(sessionMode == SessionMode.Tactical ? AchievementType.SupplyGrabVeteran : AchievementType.HungerGamesVeteran, sessionMode == SessionMode.Tactical ? AchievementCategoryType.SupplyGrab : AchievementCategoryType.HungerGames, sessionMode == SessionMode.Tactical ? DisplayResources.SupplyGrabVeteranDescription : DisplayResources.HungerGamesVeteranDescription,
            10, sessionMode == SessionMode.Tactical ? AchievementType.Respawn : AchievementType.HungerGamesRespawn, 0, 10, sessionMode)
        { }

        public override bool CheckComplete(IEnumerable<MatchPlayer> playerMatches, GameModeType gameMode)
        {
            GameModeType mode = gameMode;

            // Returns false whenever the current mode is not SupplyGrab, even if the history
            // already holds ten wins.
            if (mode != GameModeType.SupplyGrab)
                return false;

            // Counts only matches whose stored mode is SupplyGrab and where the player won; an
            // empty history gives 0.
            var count = playerMatches.Count(p => p.MatchTeam.Match.GameModeType == GameModeType.SupplyGrab && p.Winner);

            return count >= 10;
        }

        public override void ApplyProgress(IEnumerable<MatchPlayer> playerMatches)
        {
            // Recomputes from the whole sequence rather than adding to the previous value, so
            // passing the same history twice gives the same result.
            CurrentValue = playerMatches.Count(p => p.MatchTeam.Match.GameModeType == GameModeType.SupplyGrab && p.Winner);
        }
    }
}
