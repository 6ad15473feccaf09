/*
 * Builds a finished match in memory and checks the scores, kills, deaths, hits and winners that
 * MatchEventSummary derives from its events. Player puts each player on a team of its own, named
 * after the player, so team and player results can be told apart by name. Events are stored in the
 * order the test calls Add, each one second after the one before. The summary is built only after
 * every event is in place.
 */
using System;
using System.Linq;
using PelbeNo.Common.Enums;
using TalroDor.Data;
using Xunit;

namespace TalroDor.Desktop.ViewModels.Tests
{
    /// <summary>
    /// The match summary's rules, from a finished match's events that the test makes and replays
    /// through MatchEventSummary: the points of a hit and of a kill with its streak, who a shot or a
    /// kill counts for, and the winners with their win bonus. (The live match rules run on
    /// MatchHostDeviceViewModel, which needs a HostDeviceViewModel, whose constructor calls WPF's
    /// BindingOperations: they do not run under Mono.)
    /// </summary>
    public class MatchRuleTests
    {
        /// <summary>
        /// A ten-minute TeamDeathMatch. Each test gets a fresh match, because xUnit makes a new
        /// instance for each test.
        /// </summary>
        private readonly Match _match = new Match { Started = DateTime.Today, Completed = DateTime.Today.AddMinutes(10), GameModeType = GameModeType.TeamDeathMatch };
        private short _second;

        private MatchHostDevice Player(string name, bool winningTeam = false, short shotsFired = 0)
        {
            var player = new MatchHostDevice { Id = Guid.NewGuid(), PlayerName = name, DeviceType = DeviceType.PGGun };
            // The slave device carries the shot count from which accuracy is worked out.
            player.MatchSlaveDevices.Add(new MatchSlaveDevice { ShotCount = shotsFired });
            var role = new MatchTeamRole();
            role.MatchHostDevices.Add(player);
            var team = new MatchTeam { Name = name, Winner = winningTeam };
            team.MatchTeamRoles.Add(role);
            _match.MatchTeams.Add(team);
            return player;
        }

        private void Add(MatchEvent matchEvent, MatchHostDevice player)
        {
            matchEvent.MatchHostDeviceId = player.Id;
            // Both the id and the object are set, so the summary finds the player whichever of the
            // two it reads.
            matchEvent.MatchHostDevice = player;
            // The pre-increment gives the first event second 1 and each later event a later
            // second, so the replay order is the order of the calls.
            matchEvent.SecondsFromStart = ++_second;
            _match.MatchEvents.Add(matchEvent);
        }

        /// <summary>
        /// A null shooter leaves both shooter fields null, which is the case the second test
        /// covers.
        /// </summary>
        private void Kill(MatchHostDevice shooter, MatchHostDevice victim) => Add(new MatchEventKilled { ShooterMatchHostDeviceId = shooter?.Id, ShooterMatchHostDevice = shooter, HitLocation = DeviceHitLocation.Chest }, victim);

        private void Shoot(MatchHostDevice shooter, MatchHostDevice victim) => Add(new MatchEventShot { ShooterMatchHostDeviceId = shooter?.Id, ShooterMatchHostDevice = shooter, HitLocation = DeviceHitLocation.Chest }, victim);

        /// <summary>
        /// Single throws unless exactly one player summary has the id, so a player who is counted
        /// twice or dropped fails the test here.
        /// </summary>
        private PlayerSummary Summary(MatchEventSummary summary, MatchHostDevice player) => summary.TeamSummaries.SelectMany(x => x.PlayerSummaries).Single(x => x.Id == player.Id);

        [Fact]
        public void AKillScoresItsHitAndTenMoreFromTheThirdKillInARowThreeABonusStepAndARespawnEndsTheStreak()
        {
            var shooter = Player("shooter");
            var target = Player("target");
            Kill(shooter, target);
            Kill(shooter, target);
            Kill(shooter, target);
            // The respawn falls between the third and fourth kills, which is why the fourth kill
            // scores only its 11.
            Add(new MatchEventRespawn(), shooter);
            Kill(shooter, target);

            var summary = new MatchEventSummary(_match);

            // 11 + 11 + (11 + 3) + 11 for the kills, then 50 for playing the match.
            Assert.Equal(47 + 50, Summary(summary, shooter).Score);
            Assert.Equal(4, Summary(summary, shooter).Kills);
            Assert.Equal(4, Summary(summary, target).Deaths);
        }

        [Fact]
        public void AShotOrKillWithoutAShooterCountsForNobodyWhileAnOperatorKillIsADeath()
        {
            var shooter = Player("shooter", shotsFired: 4);
            var target = Player("target");
            Shoot(shooter, target);
            Shoot(null, target);
            Kill(null, target);
            Add(new MatchEventForcedKilled(), target);

            var summary = new MatchEventSummary(_match);

            // One of the four shots fired is credited as a hit, so accuracy is 1 / 4 = 0.25. The
            // shot with no shooter is not a received hit either. Of the two deaths recorded, only
            // the operator's forced kill counts.
            Assert.Equal(1, Summary(summary, shooter).Hit);
            Assert.Equal(0.25, Summary(summary, shooter).Accuracy);
            Assert.Equal(1, Summary(summary, target).ReceivedHits);
            Assert.Equal(1, Summary(summary, target).Deaths);
        }

        [Fact]
        public void WinnersComeFirstWithTheirBonusTeamsWithoutPlayersAreDroppedAndTheBestScoreIsTheTopPlayer()
        {
            var loser = Player("loser");
            var winner = Player("winner", winningTeam: true);
            // A winning team with no players must not appear in the team list or among the
            // winners.
            _match.MatchTeams.Add(new MatchTeam { Name = "empty", Winner = true });
            Kill(loser, winner);
            Kill(loser, winner);

            var summary = new MatchEventSummary(_match);

            Assert.Equal(new[] { "winner", "loser" }, summary.TeamSummaries.Select(x => x.Name));
            Assert.Equal(new[] { "winner" }, summary.Winners.Select(x => x.Name));
            // (0 + 50 + 75) x 1.5 = 187.5, rounded to even.
            Assert.Equal(188, Summary(summary, winner).Score);
            // Two kills at 11 each, which is short of the third-kill streak, plus 50 for playing.
            Assert.Equal(22 + 50, Summary(summary, loser).Score);
            Assert.Equal("winner", summary.TopPlayerSummary.Name);
        }
    }
}
