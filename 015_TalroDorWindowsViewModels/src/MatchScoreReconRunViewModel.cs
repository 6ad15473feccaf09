/*
 * Scores recon run. The domination boxes are built and lit once, in the constructor.
 * StartDominationBox looks up the shot box by id and asks it whether the shooter may score there
 * or take a flag. Scores are kept per team in one dictionary that shares its entries with the left
 * and right collections. Stop turns every box off before the base stop runs, and the game never
 * reports itself complete.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using TalroDor.Windows.ViewModels.Helpers;
using TalroDor.Windows.ViewModels.Interfaces;
using TalroDor.Windows.ViewModels.MatchEvents;
using PelbeNo.IO.Ports.Zigbee.Hail.Extensions;

namespace TalroDor.Windows.ViewModels
{
    /// <summary>
    /// Recon run: a player takes a flag by shooting a custom domination box and scores a point for
    /// the team by then shooting an accessory box of the own team; the boxes stay lit for the
    /// whole match. The teams with the most points win.
    /// </summary>
    public class MatchScoreReconRunViewModel : MatchScoreViewModel, IMatchScoreDominationViewModel
    {
        private readonly IDictionary<Guid, MatchDominationBox> _dominationBoxes;
        /// <summary>
        /// Holds the same ScoreIntViewModel objects as LeftScores and RightScores, so an increment
        /// through this dictionary shows in the bound collections.
        /// </summary>
        private readonly IDictionary<MatchTeamViewModel, ScoreIntViewModel> _scores;

        public MatchScoreReconRunViewModel(MatchStandardPageViewModel match)
            : base(match.GameModeType, match.MatchType, match.LeftSideTeamGroup, match.RightSideTeamGroup)
        {
            LeftScores = new ObservableCollection<ScoreIntViewModel>(LeftSideTeamGroup.Teams.Select(x => new ScoreIntViewModel(x)));
            RightScores = new ObservableCollection<ScoreIntViewModel>(RightSideTeamGroup.Teams.Select(x => new ScoreIntViewModel(x)));
            // ToDictionary throws if the same team is on both sides.
            _scores = LeftScores.Concat(RightScores).ToDictionary(x => x.Team);

            // Teams whose colors map to the same bucket color give one entry, because of Distinct.
            var colors = match.Teams.Where(x => x.IsVisible).Select(x => x.Color.ToDominationBucketColor()).Distinct().ToList();
            _dominationBoxes = match.DominationBoxes.ToDictionary(x => x.Id, x => new MatchDominationBox(x, colors, match));
            foreach (var box in _dominationBoxes.Values)
                box.Activate();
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

        public bool StartDominationBox(MatchHostDeviceViewModel shooter, MatchHostDeviceViewModel dominationBox, MatchEventBase matchEvent)
        {
            // A null box, or an id that was not among the match's boxes at construction, gives
            // false.
            if (dominationBox == null || !_dominationBoxes.TryGetValue(dominationBox.Id, out var box))
                return false;

            // Scoring is checked before capture, so a shooter who passes both checks scores a
            // point rather than taking another flag. Scoring also clears CapturedTheFlag.
            if (box.CanShooterScoreReconRunPoint(shooter))
            {
                shooter.CapturedTheFlag = false;
                _scores[shooter.Parent].IncrementScore();
                // Activate is called again after each score or capture, so the box stays lit.
                box.Activate();
                matchEvent.ScoreNotificationMessage(shooter);
                return true;
            }

            if (box.CanShooterCaptureFlag(shooter))
            {
                shooter.CapturedTheFlag = true;
                box.Activate();
                return true;
            }

            return false;
        }

        public override IEnumerable<MatchTeamViewModel> GetMatchWinners() => TopScoringTeams(_scores.Values);

        /// <summary>
        /// Always false, so completion never comes from the score; winners are the top scorers
        /// whenever they are asked for.
        /// </summary>
        public override bool IsGameComplete() => false;

        public override void Stop()
        {
            // Boxes are turned off before base.Stop runs.
            foreach (var box in _dominationBoxes.Values)
                box.Deactivate();
            base.Stop();
        }
    }
}
