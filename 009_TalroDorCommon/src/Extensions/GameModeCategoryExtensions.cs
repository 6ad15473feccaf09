/*
 * Converts a game mode category into a match type, choosing between the location and facility
 * variants by whether the game is online.
 */
using PelbeNo.Common.Enums;

namespace TalroDor.Common.Extensions
{
    public static class GameModeCategoryExtensions
    {
        public static MatchType ToMatchType(this GameModeCategory gameModeCategory, bool isOnline)
        {
            switch (gameModeCategory)
            {
                case GameModeCategory.Zombie:
                // Zombie and Headhunter share one mapping; for example, Headhunter with isOnline
                // false gives FacilityZombieMonsterHunt.
                case GameModeCategory.Headhunter: return isOnline ? MatchType.LocationZombieMonsterHunt : MatchType.FacilityZombieMonsterHunt;
                // ShareTheLoad, Hero, Hostage and Dinosaur ignore isOnline.
                case GameModeCategory.ShareTheLoad: return MatchType.ShareTheLoad;
                case GameModeCategory.Speed:
                case GameModeCategory.Elimination: return isOnline ? MatchType.LocationStandard : MatchType.FacilityStandard;
                case GameModeCategory.Hero: return MatchType.LocationPickYourOpponent;
                case GameModeCategory.Hostage:
                case GameModeCategory.Dinosaur: return MatchType.LocationHeroHostage;
                // Unlisted categories map to Unknown instead of throwing.
                default: return MatchType.Unknown;
            }
        }
    }
}
