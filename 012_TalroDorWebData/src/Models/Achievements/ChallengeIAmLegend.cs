/*
 * Decides a challenge for Legendary-difficulty players with at least 15 kills by counting the hit
 * events they landed on Legendary opponents.
 */
using System;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class ChallengeIAmLegend : MatchPlayerAchievementBase
    {
        private const int MinimalNumberOfKills = 15;

        public ChallengeIAmLegend(Enums.SessionMode sessionMode) : base(AchievementType.ChallengeIAmLegend,
            AchievementCategoryType.Challenges,
            DisplayResources.ChallengeIAmLegendDescription,
            10, sessionMode: sessionMode)
        {}

        public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameModeType)
        {
            if (matchPlayer.DifficultyFlag.IsLegendary() == false)
                return false;

            // This cheap check on the kill total runs before the query over other players, which
            // then applies the stricter count.
            if (matchPlayer.Kills < MinimalNumberOfKills)
                return false;

            // Counts hit events, not kills: every hit whose shooter id equals the player's id is
            // counted from each Legendary player yielded by MatchPlayersKilledByPlayer, and the
            // total must reach 15.
            return new Helpers.MatchPlayersKilledByPlayer(
                    new Helpers.OtherTeamCollection(matchPlayer), matchPlayer.PlayerId)
                    .Where(x => x.DifficultyFlag.IsLegendary())
                    .SelectMany(x => x.MatchEventHits.
                        Where(n => n.ShooterMatchPlayerId.Equals(matchPlayer.PlayerId)))
                    .Count() >= MinimalNumberOfKills;
        }
    }
}
