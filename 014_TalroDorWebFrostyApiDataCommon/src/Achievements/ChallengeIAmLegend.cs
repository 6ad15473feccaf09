/*
 * Checks one match for a legendary-difficulty player with at least fifteen kills and at least
 * fifteen of their own hit events on legendary opponents they killed. Two helper collections,
 * built from the match player and its PlayerId, supply those killed players before the hits are
 * counted.
 */
using System.Linq;
using TalroDor.Web.FrostyApi.Data.Common.Achievements.Helpers;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class ChallengeIAmLegend : MatchPlayerAchievementBase
    {
        public ChallengeIAmLegend(SessionMode sessionMode)
            : base(AchievementType.ChallengeIAmLegend, AchievementCategoryType.Challenges,PelbeNo.Common.Languages.DisplayResources.ChallengeIAmLegendDescription, 10, null, sessionMode)
        {
        }

        private const int MinimalNumberOfKills = 15;

        public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameModeType)
        {
            if (!matchPlayer.DifficultyFlag.IsLegendary())
                return false;

            // Returning here on the kill total skips building the helper collections when the
            // player cannot qualify.
            if (matchPlayer.Kills < MinimalNumberOfKills)
                return false;

            var otherTeamCollection = new OtherTeamCollection(matchPlayer);
            var matchPlayersKilledByMe = new MatchPlayersKilledByPlayer(otherTeamCollection, matchPlayer.PlayerId);
            var legendaryDeadPlayers = matchPlayersKilledByMe.Where(x => x.DifficultyFlag.IsLegendary());

            // Counts hit events, not players. Each MatchEventHits entry whose shooter id equals
            // this player's id adds one, so three legendary victims hit five times each give
            // fifteen.
            var numberOfKills = legendaryDeadPlayers.SelectMany(x => x.MatchEventHits.Where(n => n.ShooterMatchPlayerId.Equals(matchPlayer.PlayerId))).Count();

            return numberOfKills >= MinimalNumberOfKills;
        }
    }
}
