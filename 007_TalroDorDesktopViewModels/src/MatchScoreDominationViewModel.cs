/*
 * Tracks domination scoring by mapping each of the match's domination boxes to the team score that
 * currently holds it. StartDominationBox moves a box from its old holder to the shooter's team
 * once CanTakeOverDominationBox allows it. In a live match a takeover also queues a Zigbee
 * bucket-colour command for the box, notifies the show event service and refreshes the score
 * details. Stop halts scoring on every team, sends an inactive colour to each box and stops the
 * queued senders. Winners, team totals and progress details are computed from the left and right
 * score lists.
 */
using TalroDor.Mobile.Common.Data;
using TalroDor.Mobile.Common.Extensions;
using TalroDor.Desktop.ViewModels.Helpers;
using TalroDor.Desktop.ViewModels.Interfaces;
using TalroDor.Desktop.ViewModels.MatchEvents;
using TalroDor.Desktop.ViewModels.Shows;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.Zigbee;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;
using PelbeNo.IO.Ports.Zigbee.Hail.Extensions;

namespace TalroDor.Desktop.ViewModels
{
	public class MatchScoreDominationViewModel : MatchScoreViewModel, IMatchScoreDominationViewModel
	{
		/// <summary>
		/// Each box starts mapped to null, meaning it has no holder. The indexer lookups below
		/// throw KeyNotFoundException for a device that is not among the match's DominationBoxes.
		/// </summary>
		private readonly Dictionary<MatchHostDeviceViewModel, ScoreDominationViewModel> _boxControl = new Dictionary<MatchHostDeviceViewModel, ScoreDominationViewModel>();
		private readonly ZigbeeHailCommandSenderCollection _zigbeeHailCommandSenderCollection = new ZigbeeHailCommandSenderCollection();
		private readonly IShowEventService _showEventService = Container.GetObject<IShowEventService>();
		public MatchScoreDominationViewModel(MatchStandardPageViewModel match) : base(match.GameModeType, match.MatchType, match.LeftSideTeamGroup, match.RightSideTeamGroup)
		{
			Match = match;

			// The same cap is given to every team score: the match duration times the box count,
			// e.g. 600 seconds and 3 boxes give 1800.
			double maxScore = match.TotalMatchDurationSeconds * match.DominationBoxes.Count();
			LeftScores = new ObservableCollection<ScoreDominationViewModel>(LeftSideTeamGroup.Teams.Select(x => new ScoreDominationViewModel(x, maxScore)));
			RightScores = new ObservableCollection<ScoreDominationViewModel>(RightSideTeamGroup.Teams.Select(x => new ScoreDominationViewModel(x, maxScore)));

			foreach (var dominationBox in match.DominationBoxes)
			{
				// Dictionary.Add throws on a duplicate key, so DominationBoxes must not list the
				// same device twice.
				_boxControl.Add(dominationBox, null);
			}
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
		/// <summary>
		/// Recomputed lazily on every access, and Union yields a score only once even if it were in
		/// both lists.
		/// </summary>
		public IEnumerable<ScoreDominationViewModel> Scores { get { return LeftScores.Union(RightScores); } }

		private MatchStandardPageViewModel Match { get; set; }

		public override IEnumerable<MatchTeamViewModel> GetMatchWinners()
		{
			// Every team tied at the top score is returned, so a draw yields several winners.
			var maxScore = Scores.Max(x => x.Score);
			return Scores.Where(x => x.Score == maxScore).Select(x => x.Team);
		}

		public bool StartDominationBox(MatchHostDeviceViewModel shooter, MatchHostDeviceViewModel dominationBox, MatchEventBase matchEvent)
		{
			// A null shooter is rejected before its Parent team is read.
			if (shooter == null)
				return false;

			var team = shooter.Parent;
			if (!CanTakeOverDominationBox(team, dominationBox))
				return false;

			// The old holder is released before SetCurrentHolder overwrites the dictionary entry
			// that RemoveCurrentHolder reads, so the old holder would otherwise never be released.
			RemoveCurrentHolder(dominationBox);
			SetCurrentHolder(team, dominationBox);

			// Outside a live match only the holder bookkeeping changes, with no hardware command,
			// show event or details update.
			if (Match.IsLiveMatch)
			{
				_zigbeeHailCommandSenderCollection.Add(new ServerDominationBucketConfig(dominationBox.ZigbeeAddress, team.TeamColor.ToDominationBucketColor()));
				_showEventService?.OnDominationTakeover(shooter, dominationBox);
				UpdateScoreDetails();
			}

			return true;
		}
		public override void Stop()
		{
			foreach (var score in Scores)
			{
				score.StopScoring();
			}

			foreach (var dominationBox in _boxControl.Keys.ToList())
			{
				// Each box is sent the inactive colour directly with SendRepeated rather than
				// through the sender collection, which is stopped afterwards.
				new ServerDominationBucketConfig(dominationBox.ZigbeeAddress, DominationBucketColor.Inactive, false).SendRepeated();
			}

			_zigbeeHailCommandSenderCollection.Stop();
		}
		public override void Reset()
		{
			base.Reset();

			foreach (var score in Scores)
			{
				score.Reset();
			}
		}

		/// <summary>
		/// Refuses before the match starts, for a team with no score entry, or for the team already
		/// holding the box; a box with no holder or another team's holder can be taken.
		/// </summary>
		public bool CanTakeOverDominationBox(MatchTeamViewModel team, MatchHostDeviceViewModel dominationBox)
		{
			if (!MatchStarted)
			{
				return false;
			}
			if (Scores.All(x => x.Team != team))
			{
				return false;
			}

			if (_boxControl[dominationBox] != null)
			{
				if (_boxControl[dominationBox].Team == team)
				{
					return false;
				}
			}
			return true;
		}
		private void RemoveCurrentHolder(MatchHostDeviceViewModel dominationBox)
		{
			var currentHolder = _boxControl[dominationBox];
			currentHolder?.RemoveDominationBox();
		}
		private void SetCurrentHolder(MatchTeamViewModel team, MatchHostDeviceViewModel dominationBox)
		{
			var holder = Scores.FirstOrDefault(x => x.Team == team);
			// A team without a score entry leaves the box mapping unchanged.
			if (holder == null)
				return;

			_boxControl[dominationBox] = holder;
			holder.AddDominationBox();
		}
		public override MatchTeamScores MatchTeamScores()
		{
			return new MatchTeamScores
			{
				LeftScore = LeftScores.Sum(x => x.Score),
				RightScore = RightScores.Sum(x => x.Score)
			};
		}
		/// <summary>
		/// MaximumValue is the largest cap on a side, and since every score gets the same cap it
		/// equals that value; the int casts truncate fractions. The right-side progress leaves
		/// IsLeftTeam at its default.
		/// </summary>
		public override MatchScoreDetails MatchScoreDetails()
		{
			return new MatchScoreDetails
			{
				GameMode = GameMode,
				DominationLeftTeamProgress = new MatchProgress
				{
					IsLeftTeam = true,
					CurrentValue = (int)LeftScores.Sum(x => x.Score),
					MaximumValue = (int)LeftScores.Max(x => x.MaxScore),
					ProgressCount = LeftScores.Sum(x => x.DominationBoxesControlled),
					TeamColor = LeftScores.FirstOrDefault()?.Team.TeamColor.ToPhoneTeamColor(),
				},
				DominationRightTeamProgress = new MatchProgress
				{
					CurrentValue = (int)RightScores.Sum(x => x.Score),
					MaximumValue = (int)RightScores.Max(x => x.MaxScore),
					ProgressCount = RightScores.Sum(x => x.DominationBoxesControlled),
					TeamColor = RightScores.FirstOrDefault()?.Team.TeamColor.ToPhoneTeamColor(),
				}
			};
		}
	}
}
