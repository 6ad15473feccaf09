/*
 * Completes for a SupplyGrab player whose TopPlayerFinish flag is set. The constructor uses the
 * SupplyGrab identity in Tactical sessions and the HungerGames identity in any other session mode.
 */
using PelbeNo.Common.Enums;
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class SupplyGrabMvp : MatchPlayerAchievementBase
    {
        /// <summary>
        /// Every argument repeats the same test: Tactical gives SupplyGrabMvp under Respawn, and
        /// any other mode gives HungerGamesMvp under HungerGamesRespawn.
        /// </summary>
        public SupplyGrabMvp(SessionMode sessionMode)
            : base(sessionMode == SessionMode.Tactical ? AchievementType.SupplyGrabMvp : AchievementType.HungerGamesMvp, sessionMode == SessionMode.Tactical ? AchievementCategoryType.SupplyGrab : AchievementCategoryType.HungerGames, sessionMode == SessionMode.Tactical ? DisplayResources.SupplyGrabMvpDescription : DisplayResources.HungerGamesMvpDescription,
            10, sessionMode == SessionMode.Tactical ? AchievementType.Respawn : AchievementType.HungerGamesRespawn, sessionMode)
        { }

        public override bool CheckComplete(MatchPlayer value, GameModeType gameMode)
        {

            // The game mode test is SupplyGrab in both session modes.
            return gameMode == GameModeType.SupplyGrab && value.TopPlayerFinish;
        }
    }
}
