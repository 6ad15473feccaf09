/*
 * Summarises a team for printing. Players come either from the view model's non-ignored host
 * devices or from the caller. The constructor sorts players by score, highest first, and totals
 * kills, deaths, shots fired, hits and score. It then formats the largest kill streak and numbers
 * the players from 1 in sorted order. The properties read the stored values or the ratio and
 * accuracy helpers.
 */
using System.Linq;
using System.Collections.Generic;
using TalroDor.Web.Data;
using PelbeNo.Common.Extensions;

namespace TalroDor.Windows.ViewModels
{
    public class PrintMatchTeam
    {
        private readonly AccuracyHelper _accuracyHelper;
        private readonly KillDeathRatio _killDeathRatio;
        private readonly bool _isWinningTeam;

        public PrintMatchTeam(MatchTeamViewModel matchTeamViewModel)
            : this(matchTeamViewModel.Name, GetPrintMatchPlayers(matchTeamViewModel), matchTeamViewModel.Winner)
        {
        }

        public PrintMatchTeam(string name, IEnumerable<PrintMatchPlayer> printMatchPlayers, bool isWinningTeam)
        {
            Name = name;
            _isWinningTeam = isWinningTeam;
            // The sort is deferred, so each Sum, the Max and the rank loop re-run it over
            // printMatchPlayers. Ranks only persist if that sequence yields the same player
            // objects each time it is enumerated.
            Players = printMatchPlayers.OrderByDescending(x => x.Score);

            var kills = Players.Sum(x => x.Kills);
            var deaths = Players.Sum(x => x.Deaths);
            _killDeathRatio = new KillDeathRatio(kills, deaths);

            var fired = Players.Sum(x => x.Fired);
            var hit = Players.Sum(x => x.Hit);
            _accuracyHelper = new AccuracyHelper(fired, hit);

            Score = Players.Sum(x => x.Score);
            // Max throws on an empty sequence, so the team needs at least one player. Streaks of 3
            // and 7 give "+7".
            LargestKillStreak = "+{0}".FormatWith(Players.Max(x => x.LargestKillStreak));

            // OrderByDescending is stable, so tied players keep their input order and still get
            // distinct ranks: scores 50, 50 and 20 become ranks 1, 2 and 3.
            var rank = 0;
            foreach (var player in Players)
            {
                player.Rank = ++rank;
            }
        }

        public bool IsWinningTeam { get { return _isWinningTeam; } }

        public string Accuracy { get { return _accuracyHelper.DisplayAccuracy; } }

        public int Deaths { get { return _killDeathRatio.Deaths; } }

        public int Fired { get { return _accuracyHelper.Fired; } }

        public int Hit { get { return _accuracyHelper.Hit; } }

        public string KillDeathRatio { get { return _killDeathRatio.DisplayRatio; } }

        public int Kills { get { return _killDeathRatio.Kills; } }

        public string LargestKillStreak { get; private set; }

        public string Name { get; private set; }

        public IEnumerable<PrintMatchPlayer> Players { get; private set; }

        public int Score { get; private set; }

        private static IEnumerable<PrintMatchPlayer> GetPrintMatchPlayers(MatchTeamViewModel matchTeamViewModel)
        {
            // ToArray builds the player objects once, so ranks set on them in the constructor stay
            // on them.
            var players = matchTeamViewModel.MatchHostDevices.Where(x => !x.Ignore).Select(x => new PrintMatchPlayer(x)).ToArray();
            return players;
        }
    }
}
