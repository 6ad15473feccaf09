/*
 * Scores the Jailbreak mode. After one minute of accumulated match time the domination boxes
 * (tubes) become active. A convict who shoots a box that confirms the escape is then marked
 * escaped, dimmed, forced out of the game and, in a live match, queued for a server kill. Timer
 * ticks drive activation, StartDominationBox drives escapes, and the _escapedConvicts list feeds
 * the win threshold, the completion check and the score details. Convicts win once escapes reach
 * roughly two thirds of the counted devices, and the game is complete when the escaped count
 * equals that count.
 */
using System;
using TalroDor.Desktop.ViewModels.EventArguments;
using TalroDor.Desktop.ViewModels.Helpers;
using TalroDor.Desktop.ViewModels.Interfaces;
using TalroDor.Desktop.ViewModels.MatchEvents;
using TalroDor.Desktop.ViewModels.Shows;
using TalroDor.Mobile.Common.Data;
using TalroDor.Mobile.Common.Extensions;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Media;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;
using PelbeNo.IO.Ports.Zigbee.Hail.Extensions;

namespace TalroDor.Desktop.ViewModels
{
	public class MatchScoreJailBreakViewModel : MatchScoreViewModel, IMatchScoreDominationViewModel
	{
		private const double EscapeOpacity = 0.5;

		private const ServerFlashType ConvictServerFlashType = ServerFlashType.SelectTargetColor2;

		private TimeSpan _elapsedTime = TimeSpan.Zero;
		/// <summary>
		/// The tubes activate once the accumulated tick time reaches this span.
		/// </summary>
		private readonly TimeSpan _activeTubesTimeSpan = TimeSpan.FromMinutes(1);

		/// <summary>
		/// Fraction of counted convicts that must escape for the convicts to win.
		/// </summary>
		private const decimal MinimalAmountRatio = 0.6666m;

		private readonly DurationDispatchTimer _dispatcherTimer;
		private readonly IDictionary<Guid, MatchDominationBox> _matchDominationBoxes;
		private readonly MatchStandardPageViewModel _matchStandardPageViewModel;

		/// <summary>
		/// False until the one-minute span has passed; while false, escapes and medkit hits by
		/// convicts are refused.
		/// </summary>
		bool _areTubesActive;

		private IEnumerable<MatchTeamViewModel> ConvictMatchTeamViewModels
		{
			get
			{
				return GetMatchTeamViewModelsWithRoleType(RoleType.Convict);
			}
		}
		public int AmountOfConvicts
		{
			get
			{
				// Counts every device except IoTMedKitV1 devices in each team that holds at least
				// one convict-role device.
				return
					ConvictMatchTeamViewModels.SelectMany(x => x.TeamHostDevices.Where(n => !DeviceType.IoTMedKitV1.Equals(n.DeviceType)))
											  .Count();
			}
		}

		private readonly List<MatchHostDeviceViewModel> _escapedConvicts = new List<MatchHostDeviceViewModel>();
		private readonly MatchHostDeviceViewModelKillQueue _matchHostDeviceViewModelKillQueue = new MatchHostDeviceViewModelKillQueue();

		public int AmountOfEscapedConvicts
		{
			get
			{
				return _escapedConvicts.Count;
			}
		}

		private readonly ServerFlashAndAcknowledgementSenderCollection _serverFlashAndAcknowledgementSenderCollection = new ServerFlashAndAcknowledgementSenderCollection();
		private readonly IShowEventService _showEventService = PelbeNo.Common.Container.GetObject<IShowEventService>();

		public System.Windows.Media.Brush ConvictTeamColorBrush
		{
			get
			{
				// Needs at least one team with a convict device, since First throws on an empty
				// sequence.
				return ConvictMatchTeamViewModels.First().ColorBrush;
			}
		}

		public int MinimalAmountOfEscapedConvictsNeededToWin
		{
			get
			{
				// Rounded up: 6 counted convicts give 6 × 0.6666 = 3.9996, so 4 must escape; 3
				// give 1.9998, so 2 must escape.
				return (int)Math.Ceiling((AmountOfConvicts * MinimalAmountRatio));
			}
		}

		public int RemainingAmountOfEscapedConvicts
		{
			get
			{
				// With 6 counted convicts and 4 needed to win, this gives 2.
				return AmountOfConvicts - MinimalAmountOfEscapedConvictsNeededToWin;
			}
		}

		public MatchScoreJailBreakViewModel(MatchStandardPageViewModel matchStandardPageViewModel, DurationDispatchTimer dispatcherTimer)
			: base(GameModeType.Jailbreak, matchStandardPageViewModel.MatchType, matchStandardPageViewModel.LeftSideTeamGroup,
				   matchStandardPageViewModel.RightSideTeamGroup)
		{
			_matchStandardPageViewModel = matchStandardPageViewModel;

			// Built once from the page's boxes and keyed by box Id.
			_matchDominationBoxes = GetDominationBoxes(_matchStandardPageViewModel);

			_dispatcherTimer = dispatcherTimer;
			// Each tick adds elapsed time; the handler detaches itself once the tubes activate.
			_dispatcherTimer.Tick += _dispatcherTimer_Tick;
		}

		/// <summary>
		/// An escape needs active tubes, a convict shooter who has not already escaped, a box known
		/// to this view model, and that box's DidShooterEscape check. Only then is the shooter
		/// escaped and the score notification sent. The result says whether an escape happened.
		/// </summary>
		public bool StartDominationBox(MatchHostDeviceViewModel shooter, MatchHostDeviceViewModel dominationBox, MatchEventBase matchEvent)
		{
			var escaped = _areTubesActive && shooter.RoleType == RoleType.Convict && !_escapedConvicts.Contains(shooter);
			if (escaped)
			{
				var localDomination = GetLocalMatchDominationBox(dominationBox);
				escaped = localDomination != null && localDomination.DidShooterEscape(shooter);
			}

			if (escaped)
			{
				EscapeShooter(shooter);
				matchEvent.ScoreNotificationMessage(shooter);
				OnPropertyChanged<MatchScoreJailBreakViewModel, int>(x => x.AmountOfEscapedConvicts);
			}
			return escaped;
		}

		private void EscapeShooter(MatchHostDeviceViewModel shooter)
		{
			_escapedConvicts.Add(shooter);
			OnPropertyChanged<MatchScoreJailBreakViewModel, int>(c => c.AmountOfEscapedConvicts);
			_showEventService?.OnJailBreakEscape(shooter);
			UpdateScoreDetails();
			shooter.Opacity = EscapeOpacity;
			shooter.ForcedOutOfGame = true;

			// Outside a live match the escape is only recorded, and no kill request is queued.
			if (_matchStandardPageViewModel.IsLiveMatch)
			{
				_matchHostDeviceViewModelKillQueue.AddToQueue(shooter);
			}
		}

		#region Match Event Handlers

		private void _dispatcherTimer_Tick(object sender, DurationDispatchTimerTickEventArgs e)
		{
			// With one-second ticks, the sixtieth tick reaches the one-minute span and activates
			// the tubes; unsubscribing makes that happen only once.
			_elapsedTime += e.TimeSinceLastTick;
			if (_elapsedTime < _activeTubesTimeSpan) return;

			_dispatcherTimer.Tick -= _dispatcherTimer_Tick;

			_areTubesActive = true;
			if (_matchStandardPageViewModel.IsLiveMatch)
			{
				// Physical boxes are activated only in a live match; otherwise only the flag
				// changes.
				_matchDominationBoxes.Values.ForEach(x => x.Activate());
			}
		}

		#endregion

		#region Overrides of MatchScoreViewModel

		#region Accepts

		public override bool AcceptClientHitDamaged(MatchHostDeviceViewModel shooterDevice, MatchHostDeviceViewModel shotDevice)
		{
			// Hits on medkit devices count only when a convict makes them after the tubes are
			// active; all other hits follow the base rules.
			if (DeviceType.IoTMedKitV1.Equals(shotDevice.DeviceType))
			{
				return _areTubesActive && shooterDevice.RoleType == RoleType.Convict;
			}

			return base.AcceptClientHitDamaged(shooterDevice, shotDevice);
		}

		#endregion

		private IEnumerable<MatchTeamViewModel> GetMatchTeamViewModelsWithRoleType(RoleType roleType)
		{
			return Teams.Where(x => x.TeamHostDevices.Any(n => roleType.Equals(n.RoleType)));
		}

		public override IEnumerable<MatchTeamViewModel> GetMatchWinners()
		{
			// Prisoner-role teams win unless escapes have reached the threshold, for example 4 of
			// 6.
			var teamRoleType = AmountOfEscapedConvicts >= MinimalAmountOfEscapedConvictsNeededToWin
				? RoleType.Convict
				: RoleType.Prisoner;

			var winningTeams = GetMatchTeamViewModelsWithRoleType(teamRoleType);

			return winningTeams;
		}

		public override bool IsGameComplete()
		{
			return AmountOfConvicts.Equals(AmountOfEscapedConvicts);
		}

        public override void Stop()
        {
            _matchDominationBoxes.Values.ForEach(x => x.Deactivate());
			_serverFlashAndAcknowledgementSenderCollection.Stop();
			_matchHostDeviceViewModelKillQueue.Stop();
            ThreadPool.QueueUserWorkItem(s => new ServerFlash(ServerFlashType.IdleFlashing).SendRepeated());
            // Detaching the tick handler keeps a stopped match from activating the tubes later.
            _dispatcherTimer.Tick -= _dispatcherTimer_Tick;
            base.Stop();
        }

		#endregion

		#region Domination Boxes

		private MatchDominationBox GetLocalMatchDominationBox(MatchHostDeviceViewModel dominationBox)
		{
			// Returns null for a null box or an unknown Id, because TryGetValue leaves the out
			// value null when the key is missing; StartDominationBox then treats the hit as no
			// escape.
			if (dominationBox == null) return null;

			MatchDominationBox matchDominationBox;
			if (!_matchDominationBoxes.TryGetValue(dominationBox.Id, out matchDominationBox))
			{
			}
			return matchDominationBox;
		}

		private static IDictionary<Guid, MatchDominationBox> GetDominationBoxes(MatchStandardPageViewModel matchStandardPageViewModel)
		{
			// Visible teams that share a bucket color contribute it only once to each box.
			var dominationBucketColors =
				matchStandardPageViewModel.Teams.Where(x => x.IsVisible)
										  .Select(x => x.TeamColor.ToDominationBucketColor())
										  .Distinct();

			var matchDominationBoxes =
				matchStandardPageViewModel.DominationBoxes.ToDictionary(x => x.Id, x => new MatchDominationBox(x, dominationBucketColors));

			return matchDominationBoxes;
		}

		#endregion

		public override bool AcceptServerKilled(MatchHostDeviceViewModel device)
		{
			_matchHostDeviceViewModelKillQueue.RemoveFromQueue(device);

			// Every reported kill also registers the convict flash pattern for that device's
			// address.
			_serverFlashAndAcknowledgementSenderCollection.Add(device.ZigbeeAddress, ConvictServerFlashType);

			// Escaped convicts are never accepted as killed; all other devices follow the base
			// rule.
			return !_escapedConvicts.Contains(device) && base.AcceptServerKilled(device);
		}

		#region Reset

		public override void Reset()
		{
			_escapedConvicts.Clear();
			// Reattaches the tick handler that tube activation or Stop detached.
			_dispatcherTimer.Tick += _dispatcherTimer_Tick;

			base.Reset();
		}

		#endregion
		#region Dispose

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			// Releases the flash sender collection and the kill queue after the base cleanup.
			_serverFlashAndAcknowledgementSenderCollection.Dispose();
			_matchHostDeviceViewModelKillQueue.Dispose();
		}

		#endregion

		#region Overrides of MatchScoreViewModel

		/// <summary>
		/// Reports escapes against the win threshold rather than the total, for example 2 of 4 with
		/// 6 convicts, in the first convict team's color.
		/// </summary>
		public override MatchScoreDetails MatchScoreDetails()
		{
			return new MatchScoreDetails()
			{
				GameMode = GameMode,
				JailBreakEscapedConvicts = new MatchProgress
				{
					CurrentValue = AmountOfEscapedConvicts,
					MaximumValue = MinimalAmountOfEscapedConvictsNeededToWin,
					TeamColor = ConvictMatchTeamViewModels.First().TeamColor.ToPhoneTeamColor()
				}
			};
		}

		#endregion
	}
}
