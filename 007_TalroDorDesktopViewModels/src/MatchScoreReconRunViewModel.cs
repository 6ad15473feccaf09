/*
 * Scores a recon-run match, in which shooters capture a flag at a domination box and score points
 * at boxes that accept their run. The constructor creates one ScoreIntViewModel per team on each
 * side and indexes them by team. It also wraps every setup domination box in a MatchDominationBox
 * keyed by the box's Id, and activates all of them. StartDominationBox handles a shooter hitting a
 * box: it tries to score first and otherwise to capture, updating the carried flag, the box, show
 * events and score details. Stop deactivates every box before the base stop, and selected
 * team-group property changes push score details.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using TalroDor.Desktop.ViewModels.Helpers;
using TalroDor.Desktop.ViewModels.Interfaces;
using TalroDor.Desktop.ViewModels.MatchEvents;
using TalroDor.Desktop.ViewModels.Shows;
using TalroDor.Mobile.Common.Data;
using PelbeNo.Common;
using PelbeNo.Common.Extensions;
using PelbeNo.Windows.ViewModels;
using PelbeNo.IO.Ports.Zigbee.Hail.Extensions;
using Container = PelbeNo.Common.Container;

namespace TalroDor.Desktop.ViewModels
{
    public class MatchScoreReconRunViewModel : MatchScoreViewModel, Interfaces.IMatchScoreDominationViewModel
    {
        /// <summary>
        /// Keyed by the Id of the domination box device, which is how incoming hits are matched to
        /// local box state.
        /// </summary>
        private readonly IDictionary<System.Guid, MatchDominationBox> _matchDominationBoxs;
        /// <summary>
        /// Built from both sides together; ToDictionary throws if the same team appears twice.
        /// </summary>
        private readonly IDictionary<MatchTeamViewModel, ScoreIntViewModel> _scoreIntViewModels;
        /// <summary>
        /// Resolved once at construction. The calls below use ?. so a missing service skips show
        /// events without failing.
        /// </summary>
        private readonly IShowEventService _showEventService = Container.GetObject<IShowEventService>();

        /// <summary>
        /// Names of the team properties whose changes should resend score details; any other
        /// property change is ignored.
        /// </summary>
        private readonly List<string> _mobileUpdateProperties = new List<string>
        {
            GetPropertyName<MatchTeamViewModel>(x => x.TeamTimesHealed),
            GetPropertyName<MatchTeamViewModel>(x => x.TeamTimesHit),
            GetPropertyName<MatchTeamViewModel>(x => x.TeamTimesRevived),
            GetPropertyName<MatchTeamViewModel>(x => x.TeamCarryingFlags)
        };

        public MatchScoreReconRunViewModel(MatchStandardPageViewModel match) :
            base(match.GameModeType, match.MatchType,
            match.LeftSideTeamGroup, match.RightSideTeamGroup)
        {
            LeftScores = ToScoreIntViewModels(LeftSideTeamGroup);
            RightScores = ToScoreIntViewModels(RightSideTeamGroup);

            // Must run after LeftScores and RightScores are assigned, since the dictionary is
            // built from them.
            _scoreIntViewModels = LeftScores.Concat(RightScores).ToDictionary(x => x.Team);
            _matchDominationBoxs = GetDominationBoxes(match);

            LeftSideTeamGroup.PropertyChanged += OnTeamPropertyChanged;
            RightSideTeamGroup.PropertyChanged += OnTeamPropertyChanged;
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

        /// <summary>
        /// Returns true only when the hit scored or captured a flag. An unknown box, or a hit
        /// meeting neither rule, returns false and changes nothing.
        /// </summary>
        public bool StartDominationBox(MatchHostDeviceViewModel shooter, MatchHostDeviceViewModel dominationBox,
            MatchEventBase matchEvent)
        {
            var localDominationBox = GetLocalMatchDominationBox(dominationBox);
            if (localDominationBox == null)
            {
                return false;
            }

            // Scoring is checked before capturing, so a shooter who qualifies for both scores.
            // Scoring drops the carried flag, adds a point for the shooter's team and reactivates
            // the box.
            if (localDominationBox.CanShooterScoreReconRunPoint(shooter))
            {
                shooter.IsCarryingFlag = false;
                // The indexer throws if the shooter's parent team has no entry in the dictionary.
                var scoreInt = _scoreIntViewModels[shooter.Parent];
                scoreInt.IncrementScore();

                localDominationBox.Activate();
                matchEvent.ScoreNotificationMessage(shooter);
                _showEventService?.OnReconRunScore(shooter, dominationBox);

                UpdateScoreDetails();
                return true;
            }
            else if (localDominationBox.CanShooterCaptureFlag(shooter))
            {
                // Capturing marks the shooter as the flag carrier; the point is only scored later
                // at a box that passes CanShooterScoreReconRunPoint.
                shooter.IsCarryingFlag = true;
                localDominationBox.Activate();
                _showEventService?.OnDominationTakeover(shooter, dominationBox);
                UpdateScoreDetails();
                return true;
            }

            return false;
        }

        private MatchDominationBox GetLocalMatchDominationBox(MatchHostDeviceViewModel dominationBox)
        {
            // A null box or an unknown Id yields null, which makes StartDominationBox return
            // false.
            if (dominationBox == null) return null;
            MatchDominationBox matchDominationBoxFound;
            _matchDominationBoxs.TryGetValue(dominationBox.Id, out matchDominationBoxFound);

            return matchDominationBoxFound;
        }

        private static IDictionary<System.Guid, MatchDominationBox> GetDominationBoxes(MatchStandardPageViewModel matchSetupViewModel)
        {
            // One bucket color for each distinct color among the visible teams. The same set is
            // handed to every box.
            var dominationBucketColors =
                matchSetupViewModel.Teams.Where(x => x.IsVisible)
                    .Select(x => x.TeamColor.ToDominationBucketColor())
                    .Distinct();

            var matchDominationBoxs =
                matchSetupViewModel.DominationBoxes.ToDictionary(x => x.Id,
                    x => new MatchDominationBox(x, dominationBucketColors));

            // Every box starts the match active.
            matchDominationBoxs.ForEach(x => x.Value.Activate());

            return matchDominationBoxs;
        }

        public override IEnumerable<MatchTeamViewModel> GetMatchWinners()
        {
            // Scores are grouped by value and the top group is taken, so ties share the win. For
            // example, scores 3, 3 and 1 give two winners, and all zeros make every team a winner.
            var highestScore =
                _scoreIntViewModels.Values.GroupBy(x => x.Score).OrderByDescending(x => x.Key).FirstOrDefault();

            if (highestScore == null)
            {
                // Only reached when there are no teams at all.
                return new MatchTeamViewModel[0];
            }

            var winners =
                highestScore.Select(x => x.Team).ToArray();

            return winners;
        }

        private static ObservableCollection<ScoreIntViewModel> ToScoreIntViewModels(
            MatchTeamGroupViewModel matchTeamGroupViewModel)
        {
            var collection =
                new ObservableCollection<ScoreIntViewModel>(matchTeamGroupViewModel.Teams.Select(x => new ScoreIntViewModel(x)));

            return collection;
        }

        public override void Stop()
        {
            // Boxes are deactivated before the base stop runs.
            _matchDominationBoxs.Values.ForEach(x => x.Deactivate());
            base.Stop();
        }

        public override MatchTeamScores MatchTeamScores()
        {
            return new MatchTeamScores
            {
                LeftScore = LeftScores.Sum(x => x.Score),
                RightScore = RightScores.Sum(x => x.Score)
            };
        }

        public override MatchScoreDetails MatchScoreDetails()
        {
            // First throws if either side has no team. Flag carriers are summed across all teams
            // on a side.
            return new MatchScoreDetails
            {
                GameMode = GameMode,
                LeftTeamColor = LeftSideTeamGroup.Teams.First().TeamColor,
                RightTeamColor = RightSideTeamGroup.Teams.First().TeamColor,
                ReconRunLeftFlagCarriers = LeftSideTeamGroup.Teams.Sum(x => x.TeamCarryingFlags),
                ReconRunRightFlagCarriers = RightSideTeamGroup.Teams.Sum(x => x.TeamCarryingFlags)
            };
        }

        private void OnTeamPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the listed property names trigger an update, which keeps unrelated group
            // changes from resending details.
            if (_mobileUpdateProperties.Contains(e.PropertyName))
            {
                UpdateScoreDetails();
            }
        }

    }
}
