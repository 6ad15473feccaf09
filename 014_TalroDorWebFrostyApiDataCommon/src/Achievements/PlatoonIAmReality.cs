/*
 * Platoon achievement granted when this player owns the first event of every nonempty round in the
 * team's event map. Teams with fewer than four players never qualify.
 */
using TalroDor.Web.FrostyApi.Data.Common.Achievements.Helpers;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using System.Linq;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class PlatoonIAmReality
        : MatchPlayerAchievementBase
    {
        private const int MinimumPlayers = 4;

        public PlatoonIAmReality(SessionMode sessionMode)
            : base(AchievementType.IAmReality, AchievementCategoryType.Platoon, DisplayResources.PlatoonIAmRealityDescription, 10, AchievementType.FrostyApi, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
        {
            if (gameMode != GameModeType.Platoon || matchPlayer.MatchTeam.MatchPlayers.Count() < MinimumPlayers)
                return false;

            var roundEventsMap = matchPlayer.MatchTeam.PlatoonRoundEventMap();

            // Rounds with no events are skipped. Each other round's first event must belong to
            // this player. An empty map passes, because All is vacuously true.
            var completed = roundEventsMap.All(x => !x.Value.Any() || (x.Value.First().MatchPlayer.PlayerId == matchPlayer.PlayerId));
            
            return completed;
        }
    }
}
