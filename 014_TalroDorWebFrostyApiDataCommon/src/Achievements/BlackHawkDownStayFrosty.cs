/*
 * Checks for a kill made early in a DirtyBomb match, using the events of the whole match rather
 * than only the player's own.
 */
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class BlackHawkDownStayFrosty: MatchPlayerAchievementBase
    {
        public BlackHawkDownStayFrosty(SessionMode sessionMode)
            : base(AchievementType.BlackHawkDownStayFrosty, AchievementCategoryType.BlackHawkDown, DisplayResources.BlackHawkDownStayFrostyDescription, 10, AchievementType.OperationsGameMode, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel matchPlayer,
            GameModeType gameMode)
        {
            if (gameMode != GameModeType.DirtyBomb)
                return false;

            var events = new List<MatchEventTransportModel>();
            // Gathers the events of every player on every team. MatchTeam and Match must be
            // loaded, or this line throws.
            foreach (var p in matchPlayer.MatchTeam.Match.MatchTeams.SelectMany(matchTeam => matchTeam.MatchPlayers))
            {
                events.AddRange(p.MatchEvents);
            }

            // A hit counts when SecondsFromStart is at most 5, WasKilled is set and its shooter id
            // equals this record's PlayerId. One such hit is enough, so a kill at 5 seconds passes
            // and one at 6 fails.
            return events.OfType<MatchEventHitTransportModel>().Count(e => e.SecondsFromStart <= 5 && e.WasKilled && e.ShooterMatchPlayerId == matchPlayer.PlayerId) > 0;
        }
    }
}
