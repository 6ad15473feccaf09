/*
 * Platoon achievement requiring the player's position in each round's event list to match that
 * round's key, with the team reaching round 2 or further.
 */
using System.Linq;
using TalroDor.Web.FrostyApi.Data.Common.Achievements.Helpers;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class PlatoonInTheBush
        : MatchPlayerAchievementBase
    {
        private const int RequiredRounds = 2;

        public PlatoonInTheBush(SessionMode sessionMode)
            : base(AchievementType.InTheBush, AchievementCategoryType.Platoon, DisplayResources.PlatoonInTheBushDescription, 10, AchievementType.FrostyApi, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
        {
            if (gameMode != GameModeType.Platoon)
                return false;

            var roundEventsMap = matchPlayer.MatchTeam.PlatoonRoundEventMap();

            // In round key 0 the player must be first, in key 1 second, and so on. FindIndex
            // returns -1 when the player is absent, so a nonempty round without them fails.
            var allLastPlayers = roundEventsMap.All(x => x.Value.FindIndex(y => y.MatchPlayer.PlayerId == matchPlayer.PlayerId) == x.Key || !x.Value.Any());
            
            var finalRound = matchPlayer.MatchTeam.PlatoonFurthestRound();

            // Both the furthest-round minimum and the position rule must hold.
            return finalRound >= RequiredRounds && allLastPlayers;
        }
    }
}
