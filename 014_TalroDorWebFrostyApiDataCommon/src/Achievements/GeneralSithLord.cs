/*
 * Completes in team elimination matches for a player who hit at least one human-role player, when
 * some human-role player has died, and only if the session falls within 27 hours after the Star
 * Wars day computed for the session's year. The three conditions are checked separately, so the
 * death need not come from this player's hit.
 */
using TalroDor.Web.FrostyApi.Data.Common.Achievements.Helpers;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class GeneralSithLord : MatchPlayerAchievementBase
    {
        public GeneralSithLord(SessionMode sessionMode)
            : base(sessionMode == SessionMode.Corporate ? AchievementType.GeneralCorporateSithLord : AchievementType.GeneralSithLord,
                AchievementCategoryType.Eccentric,
                DisplayResources.GeneralSithLordDescription,
                10,
                default(AchievementType?),
                sessionMode)
        { }

        public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
        {
            // Any other game mode fails at once, before the match graph is walked.
            if (gameMode != GameModeType.TeamElimination)
            {
                return false;
            }

            var humanPlayers = new List<MatchPlayerTransportModel>();
            foreach (var matchTeam in matchPlayer.MatchTeam.Match.MatchTeams)
            {
                // Human-role players are collected from all teams, including the player's own
                // team.
                humanPlayers.AddRange(matchTeam.MatchPlayers.Where(mp => mp.RoleType == RoleType.Human));
            }

            // With no humans, neither a hit nor a death can be found, so the method returns early.
            if (humanPlayers.Count == 0)
            {
                return false;
            }

            bool anyHitMatchPlayer = humanPlayers.Any(x =>
                x.MatchEvents.OfType<MatchEventHitTransportModel>()
                .Any(h => h.ShooterMatchPlayerId == matchPlayer.PlayerId));

            bool anyMatchPlayerDeath = humanPlayers.Any(x => x.Deaths > 0);

            var matchDate = matchPlayer.MatchTeam.Match.SessionDateLocal;
            var starWarsDay = HolidayUtilities.GetStarWarsDay(matchDate.Year);
            // The window runs from the holiday moment to 27 hours later and includes both ends; a
            // session 28 hours after the holiday moment fails.
            var endOfDay = starWarsDay.AddHours(27);
            bool isOnHoliday = matchDate >= starWarsDay && matchDate <= endOfDay;

            return anyHitMatchPlayer && anyMatchPlayerDeath && isOnHoliday;
        }
    }
}
