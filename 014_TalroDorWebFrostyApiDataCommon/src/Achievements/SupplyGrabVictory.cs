/*
 * Grants the SupplyGrab victory achievement for any won SupplyGrab match. When the session mode is
 * not Live, the constructor swaps in the HungerGames type, category, description and match-played
 * type.
 */
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

using TalroDor.Web.FrostyApi.Data.Common.TransferModels;


namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class SupplyGrabVictory : MatchPlayerAchievementBase
    {
        public SupplyGrabVictory (SessionMode sessionMode)
            : base   (
                        sessionMode == SessionMode.Live ? AchievementType.SupplyGrabVictory : AchievementType.HungerGamesVictory,
                        sessionMode == SessionMode.Live ? AchievementCategoryType.SupplyGrab : AchievementCategoryType.HungerGames,
                        sessionMode == SessionMode.Live ? DisplayResources.SupplyGrabVictoryDescription : DisplayResources.HungerGamesVictoryDescription,
                        10,
                        sessionMode == SessionMode.Live ? AchievementType.SupplyGrabMatchPlayed : AchievementType.HungerGamesMatchPlayed,
                        sessionMode
                    )
        {
        }

        public override bool CheckComplete (MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
        {
            // Only the reported game mode and the Winner flag matter: duration, kills and role are
            // not checked. The mode test is the same in every session mode.
            return gameMode == GameModeType.SupplyGrab ? matchPlayer.Winner : false;
        }
    }
}
