/*
 * Tracks a ticket match in which each team's score is its starting tickets minus its times killed.
 * The constructor builds one score per team on each side and listens to team changes, so kill
 * updates feed the scores. Winners and completion are read from both sides' scores together.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Windows.ViewModels
{
    public class MatchScoreTicketsViewModel : MatchScoreViewModel
    {
        public MatchScoreTicketsViewModel(GameModeType gameMode, MatchType matchType, MatchTeamGroupViewModel leftSideTeamGroup, MatchTeamGroupViewModel rightSideTeamGroup, int tickets)
            : base(gameMode, matchType, leftSideTeamGroup, rightSideTeamGroup)
        {
            // Set first, because the score objects built next take it as their starting value.
            StartingTickets = tickets;
            LeftScores = new ObservableCollection<ScoreIntViewModel>(LeftSideTeamGroup.Teams.Select(x => new ScoreIntViewModel(x, StartingTickets)));
            RightScores = new ObservableCollection<ScoreIntViewModel>(RightSideTeamGroup.Teams.Select(x => new ScoreIntViewModel(x, StartingTickets)));
            foreach (var team in Teams) team.PropertyChanged += TeamOnPropertyChanged;
        }

        public ObservableCollection<ScoreIntViewModel> LeftScores { get { return GetValue(() => LeftScores); } set { SetValue(() => LeftScores, value); } }
        public ObservableCollection<ScoreIntViewModel> RightScores { get { return GetValue(() => RightScores); } set { SetValue(() => RightScores, value); } }

        public IEnumerable<ScoreIntViewModel> Scores { get { return LeftScores.Union(RightScores); } }

        public int StartingTickets { get { return GetValue(() => StartingTickets); } set { SetValue(() => StartingTickets, value); } }

        public override IEnumerable<MatchTeamViewModel> GetMatchWinners()
        {
            // Max throws if there are no scores; with scores 3, 3 and 0, both teams at 3 are
            // winners.
            var maxTickets = Scores.Max(x => x.Score);
            return Scores.Where(x => x.Score == maxTickets).Select(x => x.Team);
        }

        /// <summary>
        /// True once at most one team has tickets left, including when all are at zero.
        /// </summary>
        public override bool IsGameComplete() { return Scores.Count(x => x.Score > 0) <= 1; }

        private void TeamOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == GetPropertyName<MatchTeamViewModel>(c => c.TeamTimesKilled))
            {
                // First throws if the sender has no matching score.
                var score = Scores.First(x => x.Team == sender);
                // Clamped at zero: 10 tickets and 12 kills give 0, not -2.
                score.Score = System.Math.Max(0, StartingTickets - score.Team.TeamTimesKilled);
            }
        }

        public override void Reset()
        {
            base.Reset();
            foreach (var c in Scores) c.Reset();
        }
    }
}
