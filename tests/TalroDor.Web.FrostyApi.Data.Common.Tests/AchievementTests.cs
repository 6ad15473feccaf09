/*
 * Checks achievements against match transport models. The cases are a kill-streak threshold tied
 * to one game mode, an achievement for killing the juggernaut, a master achievement that needs all
 * of its parts, and a date-window achievement. The session mode passed to an achievement's
 * constructor can change which achievement type and parent type it reports.
 */
using System;
using System.Collections.Generic;
using TalroDor.Web.FrostyApi.Data.Common.Achievements;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using Xunit;

namespace TalroDor.Web.FrostyApi.Data.Common.Tests
{
    public class AchievementTests
    {
        private static MatchPlayerTransportModel Player(int playerId, RoleType roleType, int largestKillStreak = 0)
        {
            return new MatchPlayerTransportModel
            {
                PlayerId = playerId,
                RoleType = roleType,
                LargestKillStreak = largestKillStreak,
                MatchEvents = new List<MatchEventTransportModel>()
            };
        }

        /// <summary>
        /// Puts each player on a team of its own and links player to team and team to match. This
        /// sets up the links that an achievement may follow from one player to the rest of the
        /// match.
        /// </summary>
        private static MatchTransportModel Match(params MatchPlayerTransportModel[] players)
        {
            var match = new MatchTransportModel { MatchTeams = new List<MatchTeamTransportModel>() };
            foreach (var player in players)
            {
                var team = new MatchTeamTransportModel { Match = match, MatchPlayers = new List<MatchPlayerTransportModel> { player } };
                player.MatchTeam = team;
                match.MatchTeams.Add(team);
            }

            return match;
        }

        [Fact]
        public void KillStreakAchievementIsMetAtItsThresholdInItsOwnGameModeOnly()
        {
            var achievement = new TeamDeathmatchWooo(SessionMode.Live);

            // The streak has to reach 10, so 9 is one short. The same streak in another game mode
            // does not count.
            Assert.True(achievement.CheckComplete(Player(1, RoleType.Assault, 10), GameModeType.TeamDeathmatch));
            Assert.False(achievement.CheckComplete(Player(1, RoleType.Assault, 9), GameModeType.TeamDeathmatch));
            Assert.False(achievement.CheckComplete(Player(1, RoleType.Assault, 10), GameModeType.GrubHunt));
        }

        [Fact]
        public void JuggernautUnmaskedGoesToThePlayerWhoKilledTheJuggernaut()
        {
            var juggernaut = Player(1, RoleType.Juggernaut);
            var killer = Player(2, RoleType.Assault);
            var other = Player(3, RoleType.Assault);
            Match(juggernaut, killer, other);
            // The juggernaut's own event list records that player 2 shot and killed it. That is
            // what makes player 2, and not player 3, the one who unmasked it.
            juggernaut.MatchEvents.Add(new MatchEventHitTransportModel { ShooterMatchPlayerId = 2, WasKilled = true });

            var singlePlayer = new JuggernautUnmasked(SessionMode.SinglePlayer);
            Assert.Equal(AchievementType.JuggernautUnmasked, singlePlayer.Type);
            Assert.Equal(AchievementType.JuggernautMaster, singlePlayer.ParentType);
            Assert.True(singlePlayer.CheckComplete(killer, GameModeType.GrubHunt));
            Assert.False(singlePlayer.CheckComplete(other, GameModeType.GrubHunt));
            // The same kill does not count in team deathmatch.
            Assert.False(singlePlayer.CheckComplete(killer, GameModeType.TeamDeathmatch));

            // Under the live session mode, the same achievement reports its DraveZo types instead.
            var online = new JuggernautUnmasked(SessionMode.Live);
            Assert.Equal(AchievementType.JuggernautUnmaskedDraveZo, online.Type);
            Assert.Equal(AchievementType.JuggernautMasterDraveZo, online.ParentType);
        }

        [Fact]
        public void MasterIsCompleteOnlyWhenEverySubAchievementIs()
        {
            var subAchievements = new IAchievement[]
            {
                new JuggernautVictory(SessionMode.SinglePlayer),
                new JuggernautUnmasked(SessionMode.SinglePlayer)
            };
            var master = new MasterJuggernaut(subAchievements, SessionMode.SinglePlayer);

            Assert.Equal(AchievementType.JuggernautMaster, master.Type);
            Assert.Equal(AchievementType.MasterTalroDor, master.ParentType);
            // The completed types are passed in a different order from the sub-achievements, and
            // one missing type is enough to fail.
            Assert.True(master.CheckComplete(new[] { AchievementType.JuggernautUnmasked, AchievementType.JuggernautVictory }, GameModeType.GrubHunt));
            Assert.False(master.CheckComplete(new[] { AchievementType.JuggernautUnmasked }, GameModeType.GrubHunt));
        }

        [Fact]
        public void ChristmasIsEarnedOnlyOnTheChristmasWeekend()
        {
            var achievement = new GeneralChristmas(SessionMode.Solo);

            // Christmas 2026 is a Friday: the window runs from it to the Tuesday after.
            Assert.True(achievement.CheckComplete(Reservation(new DateTime(2026, 12, 28, 18, 0, 0)), GameModeType.TeamDeathmatch));
            Assert.False(achievement.CheckComplete(Reservation(new DateTime(2026, 12, 24, 18, 0, 0)), GameModeType.TeamDeathmatch));
        }

        private static ReservationAchievementTransportModel Reservation(DateTime sessionDateUtc)
        {
            // With the facility zone set to UTC, the session date given in UTC and the facility's
            // local date are the same.
            return new ReservationAchievementTransportModel { FacilityTimeZoneInfoId = "UTC", SessionDate = sessionDateUtc };
        }
    }
}
