/*
 * Completes for any winner when the game mode is SupplyGrab.
 */
using PelbeNo.Common.Enums;
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class SupplyGrabVictory : MatchPlayerAchievementBase
    {
        /// <summary>
        /// Tactical sessions get SupplyGrabVictory with parent Respawn. Every other session mode
        /// gets HungerGamesVictory with parent HungerGamesRespawn, along with the matching category
        /// and description.
        /// </summary>
        public SupplyGrabVictory(SessionMode sessionMode)
            : base(sessionMode == SessionMode.Tactical ? AchievementType.SupplyGrabVictory : AchievementType.HungerGamesVictory, sessionMode == SessionMode.Tactical ? AchievementCategoryType.SupplyGrab : AchievementCategoryType.HungerGames, sessionMode == SessionMode.Tactical ? DisplayResources.SupplyGrabVictoryDescription : DisplayResources.HungerGamesVictoryDescription,
            10, sessionMode == SessionMode.Tactical ? AchievementType.Respawn : AchievementType.HungerGamesRespawn, sessionMode)
        { }

        public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameMode)
        {
            GameModeType mode = gameMode;

            // The mode check is SupplyGrab in both session modes, so the HungerGames variant also
            // completes on SupplyGrab matches.
            if (mode != GameModeType.SupplyGrab)
                return false;

            return matchPlayer.Winner;
        }
    }
}
