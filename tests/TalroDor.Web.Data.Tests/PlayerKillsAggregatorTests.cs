/*
 * Feeds PlayerKillsAggregator the hits around player 1. Kills that player made become dominated
 * players, and kills made on it become nemesis players. Hits that did not kill and hits with no
 * shooter are not counted. A top list takes a player with 10 kills but not one with 9, yet the
 * per-player counts still report players below that line.
 */
using System.Collections.Generic;
using System.Linq;
using TalroDor.Web.Data.Models;
using Xunit;

namespace TalroDor.Web.Data.Tests
{
    public class PlayerKillsAggregatorTests
    {
        private static readonly Player Me = new Player { UserId = 1 };
        private static readonly Player Victim = new Player { UserId = 2 };
        private static readonly Player Rival = new Player { UserId = 3 };
        private static readonly Player Stranger = new Player { UserId = 4 };

        private static IEnumerable<MatchEventHit> Hits(int count, Player shooter, Player target, bool wasKilled = true)
        {
            // Each call builds count separate hits. A null shooter leaves both shooter fields
            // null, and the target must not be null.
            return Enumerable.Range(0, count).Select(_ => new MatchEventHit
            {
                ShooterMatchPlayer = shooter,
                ShooterMatchPlayerId = shooter?.UserId,
                MatchPlayer = new MatchPlayer { Player = target, PlayerId = target.UserId },
                WasKilled = wasKilled
            });
        }

        [Fact]
        public void KillsSplitIntoDominatedAndNemesisAboveTheThreshold()
        {
            var hits = Hits(11, Me, Victim)
                .Concat(Hits(10, Rival, Me))
                .Concat(Hits(9, Stranger, Me))
                .Concat(Hits(20, Rival, Me, wasKilled: false))
                .Concat(Hits(5, null, Me))
                .ToArray();

            var aggregator = new PlayerKillsAggregator(hits, Me.UserId);

            Assert.Equal(new[] { Victim }, aggregator.GetTopDominatedPlayers());
            Assert.Equal(11, aggregator.GetDominatedKillsFor(Victim));
            Assert.Equal(new[] { Rival }, aggregator.GetTopNemesisPlayers());
            Assert.Equal(10, aggregator.GetNemesisKillsFor(Rival));
            Assert.Equal(9, aggregator.GetNemesisKillsFor(Stranger));
        }
    }
}
