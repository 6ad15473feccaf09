/*
 * Completes a StandardScore Black Hawk Down achievement, under BlackHawkDownBlackHawk, when some
 * hit event in the player's solo-versus-AI match records a kill within five seconds of the start
 * and names this player's id as shooter.
 */
using System.Collections.Generic;
using System.Linq;
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class BlackHawkDownStayFrosty : MatchPlayerAchievementBase
    {
        public BlackHawkDownStayFrosty(SessionMode sessionMode)
            : base(AchievementType.BlackHawkDownStayFrosty,
                   AchievementCategoryType.BlackHawkDown,
                   DisplayResources.BlackHawkDownStayFrostyDescription,
                   StandardScore,
                   AchievementType.BlackHawkDownBlackHawk,
                   sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameMode)
        {
            if (gameMode != GameModeType.BlackHawkDownSoloVsAi)
            {
                return false;
            }

            // Collects events from every player on every team of the match, not only this player.
            // That way hit events stored under any player are considered, and the query below
            // picks out those naming this player as shooter.
            var matchEvents = new List<MatchEvent>();
            foreach (var team in matchPlayer.MatchTeam.Match.MatchTeams)
            {
                foreach (var player in team.MatchPlayers)
                {
                    matchEvents.AddRange(player.MatchEvents);
                }
            }
            // The five-second bound is inclusive, so a kill at exactly 5 seconds counts. OfType
            // drops every event that is not a MatchEventHit, and a single matching event is
            // enough.
            return (from matchEvent in matchEvents.OfType<MatchEventHit>()
                    where matchEvent.SecondsFromStart <= 5
                    && matchEvent.WasKilled
                    && matchEvent.ShooterMatchPlayerId == matchPlayer.PlayerId
                    select matchEvent).Count() > 0;
        }
    }
}
