/*
 * Platoon achievement granted when this player owns the last event of every nonempty round in the
 * team's event map. Teams with fewer than four players never qualify.
 */
using TalroDor.Web.FrostyApi.Data.Common.Achievements.Helpers;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using System.Linq;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class PlatoonGrunts
        : MatchPlayerAchievementBase
    {
        private const int MinimumPlayers = 4;

        public PlatoonGrunts(SessionMode sessionMode)
            : base(AchievementType.Grunts, AchievementCategoryType.Platoon, DisplayResources.PlatoonGruntsDescription, 10, AchievementType.FrostyApi, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
        {
            if (gameMode != GameModeType.Platoon || matchPlayer.MatchTeam.MatchPlayers.Count() < MinimumPlayers)
                return false;

            var roundEventsMap = matchPlayer.MatchTeam.PlatoonRoundEventMap();

            // Rounds with no events pass. Otherwise the last event's MatchPlayer must carry this
            // player's id. A map with no entries also yields true, because All is true over
            // nothing.
            var completed = roundEventsMap.All(x => !x.Value.Any() || (x.Value.Last().MatchPlayer.PlayerId == matchPlayer.PlayerId));
            
            return completed;
        }
    }
}
