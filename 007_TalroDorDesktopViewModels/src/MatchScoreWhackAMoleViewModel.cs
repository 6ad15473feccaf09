/*
 * Runs a whack-a-mole scoring mode: one device at a time, either a domination box or a wireless
 * target, is the active mole, and the first team to hit it scores a point. A dispatch timer drives
 * On_dispatcherTimer_Tick, which roughly once a second asks the MoleSchedule for the next mole and
 * swaps which device is activated. StartDominationBox and WirelessTargetHit check each hit against
 * the active mole, raise the shooter's team score and record the capture for display. Team scores
 * live in ScoreIntViewModel objects that the left and right collections share with a team-keyed
 * dictionary, which GetMatchWinners, MatchTeamScores and Reset read.
 */
namespace TalroDor.Desktop.ViewModels
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Linq;
	using TalroDor.Desktop.ViewModels.EventArguments;
	using TalroDor.Desktop.ViewModels.Helpers;
	using TalroDor.Desktop.ViewModels.Interfaces;
	using TalroDor.Desktop.ViewModels.MatchEvents;
	using TalroDor.Mobile.Common.Data;
	using TalroDor.Mobile.Common.Extensions;
	using TalroDor.Web.Data.Client;
	using PelbeNo.Common.Enums;
	using PelbeNo.Common.Extensions;
	using PelbeNo.IO.Ports.Zigbee.Hail.Enums;
	using PelbeNo.IO.Ports.Zigbee.Hail.Extensions;
	using PelbeNo.Web.Common.Helpers;
	using Brush = System.Windows.Media.Brush;

	public class MatchScoreWhackAMoleViewModel : MatchScoreViewModel, IMatchScoreDominationViewModel, IMatchScoreWirelessTargetViewModel
	{
		private readonly MatchPageViewModel _matchPageViewModel;
		/// <summary>
		/// Built from every domination box and wireless target at construction, and chooses the
		/// sequence of moles that the tick handler activates.
		/// </summary>
		private readonly MoleSchedule _moleSchedule;
		/// <summary>
		/// Holds the same ScoreIntViewModel instances as LeftScores and RightScores, keyed by team,
		/// so a score found through the shooter's team also updates the displayed collections.
		/// </summary>
		private readonly IDictionary<MatchTeamViewModel, ScoreIntViewModel> _scoreIntViewModels;

		/// <summary>
		/// Builds the schedule from the page's devices before chaining to the main constructor.
		/// </summary>
		public MatchScoreWhackAMoleViewModel(DurationDispatchTimer dispatcherTimer, MatchStandardPageViewModel matchPageViewModel)
			: this(GetMoleSchedule(matchPageViewModel), dispatcherTimer, matchPageViewModel)
		{
		}

		/// <summary>
		/// Starts at zero so the first timer tick picks a mole at once.
		/// </summary>
		private TimeSpan _remainingTime = TimeSpan.Zero;

		/// <summary>
		///     Figures out whether it is time to pick a new mole, if it is then it will activate it
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void On_dispatcherTimer_Tick(object sender, DurationDispatchTimerTickEventArgs e)
		{
			// Counts down by the real time between ticks; with 0.4 s ticks after a reset to one
			// second it goes 0.6, 0.2, -0.2 and switches mole on the third tick.
			_remainingTime -= e.TimeSinceLastTick;
			if (_remainingTime > TimeSpan.Zero)
				return;

			// Resets to a full second rather than carrying the overshoot, so the -0.2 s above is
			// dropped.
			_remainingTime = TimeSpan.FromSeconds(1);
			var matchDeviceMole = _moleSchedule.NextDominationBox();
			// When the schedule returns no mole, the current one stays active.
			if (matchDeviceMole == null) return;
			ActiveMatchDeviceMole?.Deactivate();

			ActiveMatchDeviceMole = matchDeviceMole;

			// Outside a live match the new mole is recorded but not activated, although the
			// previous one has already been deactivated.
			if (!_matchPageViewModel.IsLiveMatch) return;
			ActiveMatchDeviceMole.Activate();
			HasActiveDominationTube = true;

			UpdateScoreDetails();
		}

		/// <summary>
		///     Initialize the ViewModel
		/// </summary>
		/// <param name="moleSchedule"></param>
		/// <param name="dispatcherTimer"></param>
		/// <param name="matchPageViewModel"></param>
		public MatchScoreWhackAMoleViewModel(MoleSchedule moleSchedule, DurationDispatchTimer dispatcherTimer, MatchStandardPageViewModel matchPageViewModel)
			: base(GameModeType.WhacAMole, matchPageViewModel.MatchType, matchPageViewModel.LeftSideTeamGroup, matchPageViewModel.RightSideTeamGroup)
		{
			_moleSchedule = moleSchedule;

			_matchPageViewModel = matchPageViewModel;

			LeftScores = ToScoreIntViewModels(LeftSideTeamGroup);
			RightScores = ToScoreIntViewModels(RightSideTeamGroup);
			// ToDictionary throws if the same team appears in both groups or twice in one group.
			_scoreIntViewModels = LeftScores.Concat(RightScores).ToDictionary(x => x.Team);

			dispatcherTimer.Tick += On_dispatcherTimer_Tick;
		}

		private static MatchDeviceMole[] GetMatchDeviceMoles(MatchStandardPageViewModel matchStandardPageViewModel)
		{
			// Collects the distinct bucket colours of visible teams and passes the query
			// unevaluated to each MatchDeviceMole.
			var matchHostDeviceColors = matchStandardPageViewModel.Teams.Where(x => x.IsVisible)
				.Select(x => x.TeamColor.ToDominationBucketColor()).Distinct();

			var matchDeviceMoles = matchStandardPageViewModel.DominationBoxes.Select(x => new MatchDeviceMole(x, matchHostDeviceColors));
			// Union drops any wireless-target mole that MatchDeviceMole's equality treats as
			// already present.
			matchDeviceMoles = matchDeviceMoles.Union(matchStandardPageViewModel.WirelessTargets.Select(x => new MatchDeviceMole(x, matchHostDeviceColors)));

			return matchDeviceMoles.ToArray();
		}

		private static MoleSchedule GetMoleSchedule(MatchStandardPageViewModel matchStandardPageViewModel)
		{
			var matchDeviceMoles = GetMatchDeviceMoles(matchStandardPageViewModel);

			// The match duration is truncated to whole seconds.
			var moleSchedule = new MoleSchedule(matchDeviceMoles, (int)matchStandardPageViewModel.TotalMatchDurationSeconds, 3);

			return moleSchedule;
		}

		public MatchDeviceMole ActiveMatchDeviceMole { get => GetValue(() => ActiveMatchDeviceMole); set => SetValue(() => ActiveMatchDeviceMole, value, () => CurrentMoleName); }

		public string CapturedByPlayerName { get => GetValue(() => CapturedByPlayerName); set => SetValue(() => CapturedByPlayerName, value); }

		public string CapturedLocation { get => GetValue(() => CapturedLocation); set => SetValue(() => CapturedLocation, value); }

		public Brush CapturedTeamColor { get => GetValue(() => CapturedTeamColor); set => SetValue(() => CapturedTeamColor, value); }

		public TeamColor CapturedTeamColorEnum { get; set; }

		public string CurrentMoleName => ActiveMatchDeviceMole == null ? string.Empty : ActiveMatchDeviceMole.Name;

		public bool HasActiveDominationTube { get => GetValue(() => HasActiveDominationTube); set => SetValue(() => HasActiveDominationTube, value); }

		public bool HasCapturedDominationTube { get => GetValue(() => HasCapturedDominationTube); set => SetValue(() => HasCapturedDominationTube, value); }

		public ObservableCollection<ScoreIntViewModel> LeftScores { get => GetValue(() => LeftScores); set => SetValue(() => LeftScores, value); }

		public ObservableCollection<ScoreIntViewModel> RightScores { get => GetValue(() => RightScores); set => SetValue(() => RightScores, value); }

		public override IEnumerable<MatchTeamViewModel> GetMatchWinners()
		{
			// Groups teams by score and takes the highest group, so ties return every team sharing
			// the top score; scores 3, 5, 5 yield the two teams on 5.
			var scoreIntViewModel = _scoreIntViewModels.Values.GroupBy(x => x.Score).OrderByDescending(x => x.Key).FirstOrDefault();

			if (scoreIntViewModel == null)
			{
				// With no teams there are no winners.
				return new MatchTeamViewModel[0];
			}

			var matchTeamViewModel = scoreIntViewModel.Select(x => x.Team).ToArray();

			return matchTeamViewModel;
		}

		public override void Reset()
		{
			// Clears the mole schedule and every team score before the base reset.
			_moleSchedule.Reset();
			_scoreIntViewModels.ForEach(x => x.Value.Reset());
			base.Reset();
		}

		/// <summary>
		/// Returns false when there is no active mole, the mole is already captured, or the box hit
		/// is not the active mole. Otherwise it returns true, even when the shooter's team has no
		/// score entry and only an error report is sent.
		/// </summary>
		public bool StartDominationBox(MatchHostDeviceViewModel shooter, MatchHostDeviceViewModel dominationBox, MatchEventBase matchEvent)
		{
			if (ActiveMatchDeviceMole == null)
				return false;

			// A captured mole stays captured until the next tick replaces it, so only the first
			// team to hit a mole scores.
			if (ActiveMatchDeviceMole.IsCaptured)
				return false;

			if (!ActiveMatchDeviceMole.IsEqualTo(dominationBox))
				return false;

			var matchTeamViewModel = shooter.Parent;

			var success = _scoreIntViewModels.TryGetValue(matchTeamViewModel, out ScoreIntViewModel scoreIntViewModel);

			if (success)
			{
				scoreIntViewModel.IncrementScore();

				// The captured values below are read from the mole after Capture has recorded the
				// shooter.
				ActiveMatchDeviceMole.Capture(shooter);

				CapturedTeamColor = ActiveMatchDeviceMole.CapturedTeamColor;

				CapturedTeamColorEnum = ActiveMatchDeviceMole.CapturedTeamColorEnum;

				CapturedByPlayerName = shooter.PlayerName;
				CapturedLocation = ActiveMatchDeviceMole.Name;

				matchEvent.ScoreNotificationMessage(shooter);

				// Switches the display from the active mole to the captured one.
				HasActiveDominationTube = false;
				HasCapturedDominationTube = true;

				UpdateScoreDetails();
			}
			else
			{
				// Reporting failures are swallowed so that a missing score entry cannot break hit
				// handling.
				try
				{
					SmtpHelper.InstanceSmtp.SendExceptionWithMoreInformation($"Score View Model not found for matchTeamViewModel: {matchTeamViewModel}, keys: {string.Join(", ", _scoreIntViewModels.Keys.Select(x => x.Id))} Teams: {string.Join(", ", Teams.Select(x => x.Id))}", new Exception(), "error@scoring.example", "MatchScoreWhackAMoleViewModel Error");
					ErrorService.Instance.SendException(new Exception(), null, $"Score View Model not found for matchTeamViewModel: {matchTeamViewModel}, keys: {string.Join(", ", _scoreIntViewModels.Keys.Select(x => x.Id))} Teams: {string.Join(", ", Teams.Select(x => x.Id))}");
				}
				catch
				{
				}
			}

			return true;
		}

		/// <summary>
		/// Uses the same checks and capture steps as StartDominationBox, but the team lookup goes
		/// through the indexer, so a shooter whose team has no score entry throws
		/// KeyNotFoundException instead of being reported.
		/// </summary>
		public bool WirelessTargetHit(MatchHostDeviceViewModel shooter, MatchHostDeviceViewModel target, MatchEventBase matchEvent)
		{
			if (ActiveMatchDeviceMole == null)
				return false;

			if (ActiveMatchDeviceMole.IsCaptured)
				return false;

			if (!ActiveMatchDeviceMole.IsEqualTo(target))
				return false;

			var matchTeamViewModel = shooter.Parent;

			var scoreIntViewModel = _scoreIntViewModels[matchTeamViewModel];

			scoreIntViewModel.IncrementScore();

			ActiveMatchDeviceMole.Capture(shooter);

			CapturedTeamColor = ActiveMatchDeviceMole.CapturedTeamColor;

			CapturedTeamColorEnum = ActiveMatchDeviceMole.CapturedTeamColorEnum;

			CapturedByPlayerName = shooter.PlayerName;
			CapturedLocation = ActiveMatchDeviceMole.Name;

			matchEvent.ScoreNotificationMessage(shooter);

			HasActiveDominationTube = false;
			HasCapturedDominationTube = true;
			UpdateScoreDetails();

			return true;
		}

		public override void Stop()
		{
			// Deactivates every device in the schedule before the base stop.
			_moleSchedule.DeactivateAllMoles();
			base.Stop();
		}

		private static ObservableCollection<ScoreIntViewModel> ToScoreIntViewModels(MatchTeamGroupViewModel matchTeamGroupViewModel)
		{
			// Creates one ScoreIntViewModel per team, in the group's team order.
			var scoreIntViewModels = new ObservableCollection<ScoreIntViewModel>(matchTeamGroupViewModel.Teams.Select(x => new ScoreIntViewModel(x)));

			return scoreIntViewModels;
		}

		public override MatchTeamScores MatchTeamScores()
		{
			// Sums each side's team scores; left teams on 2 and 3 give a LeftScore of 5.
			double leftScore = LeftScores.Sum(x => x.Score);
			double rightScore = RightScores.Sum(x => x.Score);
			return new MatchTeamScores { LeftScore = leftScore, RightScore = rightScore };
		}

		public override MatchScoreDetails MatchScoreDetails()
		{
			// A null mole and an already captured mole both count as no current mole, so the
			// display shows the placeholder name until the next mole is picked.
			var matchDeviceMole = ActiveMatchDeviceMole?.IsCaptured ?? true
				? null
				: ActiveMatchDeviceMole;

			// The captured-mole entry shows the last recorded capture, which the tick handler does
			// not clear when a new mole activates.
			return new MatchScoreDetails
			{
				GameMode = GameMode,
				WhackAMoleCurrentMole = new MatchPropDisplay
				{
					IsActivated = matchDeviceMole != null,
					Name = matchDeviceMole?.Name ?? "NO ACTIVE MOLE"
				},
				WhackAMoleCapturedMole = new MatchPropDisplay
				{
					IsActivated = false,
					Name = CapturedLocation,
					CapturedTeamColor = CapturedTeamColorEnum.ToPhoneTeamColor(),
					CapturedPlayerName = CapturedByPlayerName
				}
			};
		}
	}
}
