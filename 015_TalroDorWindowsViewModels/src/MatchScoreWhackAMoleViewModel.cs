/*
 * Runs whack-a-mole. The constructor builds a MoleSchedule from the domination boxes, the match
 * length in whole seconds and three seconds per mole, and then hooks the match timer. On each tick
 * the timer asks for the next mole, but only while the match is live and started. Only the current
 * ActiveMole can be scored: the first hit by a team that has a score entry counts, and every later
 * hit returns false until the next mole. Reset clears the schedule and the scores, and Stop turns
 * off all moles; each does this before its base call.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Threading;
using TalroDor.Windows.ViewModels.Interfaces;
using TalroDor.Windows.ViewModels.MatchEvents;
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.Zigbee.Hail.Extensions;

namespace TalroDor.Windows.ViewModels
{
    /// <summary>
    /// Whack-a-mole: each tick of the match timer asks the mole schedule for the next domination
    /// box to light (every three seconds); the first team to shoot the lit box captures it and
    /// scores a point. The teams with the most points win.
    /// </summary>
    public class MatchScoreWhackAMoleViewModel : MatchScoreViewModel, IMatchScoreDominationViewModel
    {
        /// <summary>
        /// Passed to the schedule together with the duration. For a five-minute match the schedule
        /// receives 300 and 3.
        /// </summary>
        private const int SecondsPerMole = 3;

        private readonly MatchStandardPageViewModel _match;
        private readonly IMoleSchedule _moleSchedule;
        private readonly IDictionary<MatchTeamViewModel, ScoreIntViewModel> _scores;

        public MatchScoreWhackAMoleViewModel(DispatcherTimer matchTimer, MatchStandardPageViewModel match)
            : base(GameModeType.WhackAMole, match.MatchType, match.LeftSideTeamGroup, match.RightSideTeamGroup)
        {
            _match = match;
            var colors = match.Teams.Where(x => x.IsVisible).Select(x => x.Color.ToDominationBucketColor()).Distinct().ToList();
            // The int cast drops fractions, so a duration of 90.7 s becomes 90.
            _moleSchedule = new MoleSchedule(match.DominationBoxes.Select(x => new MatchDominatorMole(x, colors, match)), (int)match.Duration.TotalSeconds, SecondsPerMole);

            LeftScores = new ObservableCollection<ScoreIntViewModel>(LeftSideTeamGroup.Teams.Select(x => new ScoreIntViewModel(x)));
            RightScores = new ObservableCollection<ScoreIntViewModel>(RightSideTeamGroup.Teams.Select(x => new ScoreIntViewModel(x)));
            _scores = LeftScores.Concat(RightScores).ToDictionary(x => x.Team);

            matchTimer.Tick += (sender, args) => NextMole();
        }

        public ObservableCollection<ScoreIntViewModel> LeftScores
        {
            get { return GetValue(() => LeftScores); }
            set { SetValue(() => LeftScores, value); }
        }

        public ObservableCollection<ScoreIntViewModel> RightScores
        {
            get { return GetValue(() => RightScores); }
            set { SetValue(() => RightScores, value); }
        }

        public MatchDominatorMole ActiveMole
        {
            get { return GetValue(() => ActiveMole); }
            private set { SetValue(() => ActiveMole, value); }
        }

        private void NextMole()
        {
            // Ticks that come before the match is live and started do nothing.
            if (!_match.IsLiveMatch || !MatchStarted)
                return;

            var mole = _moleSchedule.NextDominationBox();
            // When the schedule returns null, the current mole stays lit.
            if (mole == null)
                return;

            // The old mole is turned off before the new one replaces it. On the first mole
            // ActiveMole is null, so nothing is turned off.
            ActiveMole?.Deactivate();
            ActiveMole = mole;
            ActiveMole.Active();
        }

        public bool StartDominationBox(MatchHostDeviceViewModel shooter, MatchHostDeviceViewModel dominationBox, MatchEventBase matchEvent)
        {
            // Returns false when no mole is lit, when the mole is already captured, when a
            // different box was shot, or when the shooter's team has no score entry.
            if (ActiveMole == null || ActiveMole.IsCaptured || !ActiveMole.IsEqualTo(dominationBox) || !_scores.TryGetValue(shooter.Parent, out var score))
                return false;

            // After Capture, IsCaptured makes every further hit on this mole fail the check above.
            score.IncrementScore();
            ActiveMole.Capture(shooter.Parent);
            matchEvent.ScoreNotificationMessage(shooter);
            return true;
        }

        public override IEnumerable<MatchTeamViewModel> GetMatchWinners() => TopScoringTeams(_scores.Values);

        public override bool IsGameComplete() => false;

        public override void Reset()
        {
            // Order is schedule, then scores, then base.Reset.
            _moleSchedule.Reset();
            foreach (var score in _scores.Values)
                score.Reset();
            base.Reset();
        }

        public override void Stop()
        {
            // Turns off every mole in the schedule, not only ActiveMole.
            _moleSchedule.DeactivateAllMoles();
            base.Stop();
        }
    }
}
