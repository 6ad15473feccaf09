/*
 * Scores a mode where teams take over domination boxes by shooting them. _boxControl maps each box
 * to the score of the team holding it, or null while no one does. StartDominationBox checks that a
 * takeover is allowed, detaches the box from the old holder's score and attaches it to the new
 * one. In a live match it also sends the box the holder's colour. Winners are every team tied on
 * the top score.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using TalroDor.Windows.ViewModels.Extensions;
using TalroDor.Windows.ViewModels.Interfaces;
using TalroDor.Windows.ViewModels.MatchEvents;
using PelbeNo.IO.Ports.Zigbee;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

using PelbeNo.IO.Ports.Zigbee.Hail.Extensions;

namespace TalroDor.Windows.ViewModels
{
	public class MatchScoreDominationViewModel : MatchScoreViewModel, IMatchScoreDominationViewModel
	{
		/// <summary>
		/// Keys are registered once in the constructor, so indexing with any other device throws
		/// KeyNotFoundException.
		/// </summary>
		private readonly Dictionary<MatchHostDeviceViewModel, ScoreDominationViewModel> _boxControl = new Dictionary<MatchHostDeviceViewModel, ScoreDominationViewModel>();

		public MatchScoreDominationViewModel(MatchStandardPageViewModel match) : base(match.GameModeType, match.MatchType, match.LeftSideTeamGroup, match.RightSideTeamGroup)
		{
			Match = match;
			// Duration in seconds times box count, passed to every score; e.g. a 600-second match
			// with 3 boxes gives 1800.
			var maxScore = match.Duration.TotalSeconds*match.DominationBoxes.Count();
			LeftScores =  new ObservableCollection<ScoreDominationViewModel>(LeftSideTeamGroup.Teams.Select(x => new ScoreDominationViewModel(x, maxScore)));
			RightScores =  new ObservableCollection<ScoreDominationViewModel>(RightSideTeamGroup.Teams.Select(x => new ScoreDominationViewModel(x, maxScore)));

			// Dictionary.Add throws on a repeated key, so each box must appear in DominationBoxes
			// only once; every box starts unheld.
			foreach (var dominationBox in match.DominationBoxes)
				_boxControl.Add(dominationBox, null);
		}

		public ObservableCollection<ScoreDominationViewModel> LeftScores
		{
			get { return GetValue(() => LeftScores); }
			set { SetValue(() => LeftScores, value); }
		}
		public ObservableCollection<ScoreDominationViewModel> RightScores
		{
			get { return GetValue(() => RightScores); }
			set { SetValue(() => RightScores, value); }
		}
		public IEnumerable<ScoreDominationViewModel> Scores
		{
			get { return LeftScores.Union(RightScores); }
		}


		private MatchPageViewModel Match { get; set; }

		public override IEnumerable<MatchTeamViewModel> GetMatchWinners()
		{
			var maxScore = Scores.Max(x => x.Score);
			// Ties return every team sharing the top score, e.g. scores 40, 55, 55 yield two
			// winners.
			return Scores.Where(x => x.Score == maxScore).Select(x => x.Team);
		}
		public override bool IsGameComplete()
		{
			// Completion is never reported from the scores in this mode.
			return false;
		}

		public bool StartDominationBox(MatchHostDeviceViewModel shooter, MatchHostDeviceViewModel dominationBox, MatchEventBase matchEvent)
		{
			var teamViewModel = shooter.Parent;
			// Checking before any change keeps a repeat shot by the holding team from detaching
			// and re-adding the same box.
			if (!CanTakeOverDominationBox(teamViewModel, dominationBox))
				return false;

			RemoveCurrentHolder(dominationBox);
			SetCurrentHolder(teamViewModel, dominationBox);
			// The colour is sent only during a live match; the score changes above happen either
			// way.
			if (Match.IsLiveMatch)
				new ServerDominationBucketConfig(dominationBox.ZigbeeAddress, teamViewModel.Color.ToDominationBucketColor()).SendRepeated(10, 5);

			return true;
		}
		public override void Stop()
		{
			foreach (var score in Scores)
				score.StopScoring();
			// Every registered box is switched off, whether or not the match is live.
			foreach (var device in _boxControl.Keys)
				new ServerDominationBucketConfig(device.ZigbeeAddress, DominationBucketColor.Off, false).SendRepeated();
		}
		public override void Reset()
		{
			base.Reset();
			foreach (var score in Scores)
				score.Reset();
		}
		public bool CanTakeOverDominationBox(MatchTeamViewModel team, MatchHostDeviceViewModel dominationBox)
		{
			// check if the team has a score
			if (Scores.All(x => x.Team != team))
				return false;

			// check if the team already holds the domination box
			var currentControlScore = _boxControl[dominationBox];
			if (currentControlScore != null && currentControlScore.Team == team)
				return false;

			return true;
		}
		private void RemoveCurrentHolder(MatchHostDeviceViewModel dominationBox)
		{
			var currentControlScore = _boxControl[dominationBox];
			if (currentControlScore != null)
				currentControlScore.RemoveDominationBox();
		}
		private void SetCurrentHolder(MatchTeamViewModel team, MatchHostDeviceViewModel dominationBox)
		{
			var scoreToGriefTo = Scores.FirstOrDefault(x => x.Team == team);
			if (scoreToGriefTo == null)
				return;

			_boxControl[dominationBox] = scoreToGriefTo;
			scoreToGriefTo.AddDominationBox();
		}
	}
}
