/*
 * Platoon achievement for a single match record that reads the team's per-round event map. It
 * requires more than three map entries, and the player must either never have been killed or have
 * been killed only after the last event of round entry 2.
 */
using System.Linq;
using TalroDor.Web.FrostyApi.Data.Common.Achievements.Helpers;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class PlatoonFreeYourMind
        : MatchPlayerAchievementBase
    {
        public PlatoonFreeYourMind(SessionMode sessionMode)
            : base(AchievementType.FreeYourMind, AchievementCategoryType.Platoon, DisplayResources.PlatoonFreeYourMindDescription, 10, AchievementType.FrostyApi, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
        {
            if (gameMode != GameModeType.Platoon)
                return false;

            var roundEventsMap = matchPlayer.MatchTeam.PlatoonRoundEventMap();

            // Finds the earliest hit, by SecondsFromStart, in which this player was killed. Null
            // means no such hit was recorded for them.
            var killedEvent = matchPlayer.MatchEventHits.OrderBy(x => x.SecondsFromStart).FirstOrDefault(x => x.WasKilled && x.MatchPlayer != null && x.MatchPlayer.PlayerId == matchPlayer.PlayerId);

            // For example, if entry 2 ends at 300 s and the player's fatal hit is at 420 s, the
            // check passes; a fatal hit at 250 s fails.
            var completed = roundEventsMap.Count > 3 && (killedEvent == null || roundEventsMap[2].Any() && roundEventsMap[2].Last().SecondsFromStart < killedEvent.SecondsFromStart);
            
            return completed;
        }
    }
}
