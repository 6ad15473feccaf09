using System;
using TalroDor.Desktop.ViewModels.MatchEvents;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Extensions;
using TalroDor.Desktop.ViewModels.EventArguments;
using PelbeNo.Common.Enums;
using TalroDor.Data;
using MatchEventShot = TalroDor.Desktop.ViewModels.MatchEvents.MatchEventShot;
using MatchEventKilled = TalroDor.Desktop.ViewModels.MatchEvents.MatchEventKilled;
using MatchEventHealed = TalroDor.Desktop.ViewModels.MatchEvents.MatchEventHealed;
using TalroDor.Data.Services;
using PelbeNo.Common;

namespace TalroDor.Desktop.ViewModels.Shows
{
	/// <summary>
	/// Plays the configured show events for one match. Each On... method filters the events by type
	/// and fires every match, so two events of the same type both fire.
	/// </summary>
	public class ShowEventService : IShowEventService
	{
		private MatchPageViewModel _match;
		private IEnumerable<MatchShowEvent> _events;
		/// <summary>
		/// Stays null when the constructor receives a null or empty device id.
		/// </summary>
		public string SoundDeviceId;
		/// <summary>
		/// Set once by the first qualifying kill and never cleared, so first-kill events fire at
		/// most once per service instance.
		/// </summary>
		private bool _firstPlayerKilled;
		/// <summary>
		/// Highest whole second that Match_Tick has processed. It is never reset, so timer events
		/// key off a single run of elapsed time.
		/// </summary>
		private int _lastSecond;
		/// <summary>
		/// Ids of judge devices whose activation has already fired. This stops the 90-second sweep
		/// and shot hits from firing the same judge twice.
		/// </summary>
		private readonly List<Guid> _judgeDreddsActive = new List<Guid>();
		private readonly Data.Show _show;
		private MatchHighVolumePageViewModel _highVolumeMatch;

		private Data.SystemInformation _systemInformation;

		/// <summary>
		/// Both public constructors chain here. An empty id is treated the same as a missing one
		/// and leaves SoundDeviceId unset.
		/// </summary>
		private ShowEventService(string soundDeviceId)
		{
			if (string.IsNullOrEmpty(soundDeviceId)) return;

			SoundDeviceId = soundDeviceId;
		}

		public ShowEventService(MatchPageViewModel match, Data.Show show, string soundDeviceId) : this(soundDeviceId)
		{
			_systemInformation = Container.GetObject<ISystemInformationService>().GetSystemInformation();
			_match = match;
			// The list is materialized so the same MatchShowEvent instances are fired and later
			// stopped. A show whose Events is null leaves _events null.
			_events = show == null
				? new List<MatchShowEvent>()
				: show.Events?.Select(x => new MatchShowEvent(match, x, soundDeviceId)).ToList();
		}

		public ShowEventService(MatchHighVolumePageViewModel match, Data.Show show, string soundDeviceId) : this(soundDeviceId)
		{
			_systemInformation = Container.GetObject<ISystemInformationService>().GetSystemInformation();
			_highVolumeMatch = match;
			// On this path _match and _events stay unset until the collection first reports an
			// added match.
			match.Matches.CollectionChanged += Apocalypse_SetMatch;
			_show = show;
		}

		private void Apocalypse_SetMatch(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			// Each added batch replaces the current match with its first new item, and rebuilds
			// the events for that match.
			_match = e.NewItems.Cast<MatchHighVolumeVirtualViewModel>().FirstOrDefault();
			_events = _show == null
				? new List<MatchShowEvent>()
				: _show.Events?.Select(x => new MatchShowEvent(_match, x, SoundDeviceId));
		}

		public void OnMatchBaseEvent(MatchEventBase ev)
		{
			// A service with no events ignores device events entirely.
			if (_events != null && _events.Any())
			{
				switch (ev)
				{
					case MatchEventForcedDamaged c: OnMatchEventForcedDamaged(c); break;
					case MatchEventShot s: OnMatchShot(s); break;
					case MatchEventKilled k: OnMatchKilled(k); break;
				}
			}

		}

		/// <summary>
		/// Events to fire when a game starts loading.
		/// </summary>
		public void OnMatchLoaded()
		{
			_events
				.Where(x => x.Type == ShowEventType.MatchLoaded)
				.ForEach(x => x.Fire());
		}

		/// <summary>
		/// Events to fire when a game countdown starts.
		/// </summary>
		/// <param name="match"></param>
		public void OnCountdownStart(MatchPageViewModel match)
		{
			_events
				.Where(x => x.Type == ShowEventType.CountdownStart)
				.ForEach(x => x.Fire());
		}

		/// <summary>
		/// Events to fire when a game countdown ends, the game start time.
		/// </summary>
		/// <param name="match"></param>
		public void OnCountdownEnd(MatchPageViewModel match)
		{
			_events
				.Where(x => x.Type == ShowEventType.CountdownEnd)
				.ForEach(x => x.Fire());
		}

		/// <summary>
		/// Events to fire when a game starts
		/// </summary>
		public void OnMatchStart()
		{
			_events
				.Where(x => x.Type == ShowEventType.MatchStart)
				.ForEach(x => x.Fire());
		}

		/// <summary>
		/// Events to fire when a host device enters / is selected for the game at the game start screen 
		/// </summary>
		/// <param name="device">Device entering the game</param>
		public void OnDeviceEntersGame(MatchHostDeviceViewModel device)
		{
			_events
				.Where(x => x.Type == ShowEventType.DeviceEntersGame)
				.ForEach(x => x.FireDeviceSpecific(device));
		}

		/// <summary>
		/// Events to fire when a match has concluded with a winner
		/// </summary>
		/// <param name="matchTeamViewModels"></param>
		public void OnWinnerChosen(IEnumerable<MatchTeamViewModel> matchTeamViewModels)
		{
			if (matchTeamViewModels == null) return;

			// More than one team counts as a tie. Only tie events whose parameter is "tie" in any
			// case fire, and they receive 1. An empty sequence fires nothing.
			if (matchTeamViewModels.Count() > 1)
				_events
					.Where(x => x.Type == ShowEventType.WinnerChosen && x.ParameterValue?.ToLower() == "tie")
					.ForEach(x => x.Fire(1));
			else if (matchTeamViewModels.Any(x => x.Winner))
				_events
					.Where(x => x.Type == ShowEventType.WinnerChosen)
					.ForEach(x => x.Fire(matchTeamViewModels.First()));
		}

		/// <summary>
		/// Events to fire when Jail Break prisoners are activated
		/// </summary>
		public void OnJailBreakPrisonersActivated()
		{
			// Called from the timer at 60 elapsed seconds. It has no effect outside Jail Break
			// mode.
			if (_match.GameModeType == GameModeType.JailBreak)
			{
				_events.Where(x => x.Type == ShowEventType.JailBreakPrisonersActivated)
					.ForEach(x => x.Fire());
			}
		}

		/// <summary>
		/// Events to fire when a Jail Break escape has occurred
		/// </summary>
		/// <param name="shooter">Host device doing the shooting</param>
		public void OnJailBreakEscape(MatchHostDeviceViewModel shooter)
		{
			MatchTeamViewModel team = HostDeviceTeam(shooter);

			_events
				.Where(x => x.Type == ShowEventType.JailbreakEscape)
				.ForEach(x => x.Fire(team));
		}

		/// <summary>
		/// Events to fire when the Boss player of Borg of the 3 Musketeers IDs a device
		/// </summary>
		/// <param name="value">Current revives remaining</param>
		/// <param name="maxValue">Max revives given to the team</param>
		public void OnBorgHealthRemaining(int value, int maxValue)
		{
			_events
				.Where(x => x.Type == ShowEventType.BorgHealthRemaining)
				.ForEach(x => x.Fire(value, maxValue));
		}

		/// <summary>
		/// Events to fire during Turf War when a team has 1 point away from ending the match
		/// </summary>
		/// <param name="scoreTeam"></param>
		public void OnTicketsRemaining(ScoreIntViewModel scoreTeam)
		{
			MatchTeamViewModel team = scoreTeam.Team;
			// Fires only when the score is exactly 5. Any other score, including passing over 5,
			// fires nothing.
			if (scoreTeam.Score == 5)
			{
				_events
					.Where(x => x.Type == ShowEventType.TenTicketsRemaining)
					.ForEach(x => x.Fire(team));
			}
		}

		/// <summary>
		/// Events to fire when a domination tube is activated
		/// </summary>
		/// <param name="target"></param>
		public void OnDominationTubeActivated(MatchHostDeviceViewModel target)
		{
			_events
				.Where(x => x.Type == ShowEventType.DominationTubeActivated)
				.ForEach(x => x.FireDeviceSpecific(target));
		}

		/// <summary>
		/// Events to fire when a domination tube has 2/3 hits remaining
		/// </summary>
		/// <param name="shooter"></param>
		/// <param name="target"></param>
		public void OnDominationHitTwoThirds(MatchHostDeviceViewModel shooter, MatchHostDeviceViewModel target)
		{
			MatchTeamViewModel shooterTeam = HostDeviceTeam(shooter);

			_events
				.Where(x => x.Type == ShowEventType.DominationTubeTwoThirds)
				.ForEach(x => x.FireDeviceSpecific(shooterTeam, target));
		}

		/// <summary>
		/// Events to fire when Team Captured Tubes score display is changed
		/// </summary>
		/// <param name="shooter"></param>
		/// <param name="target"></param>
		public void OnReconRunScore(MatchHostDeviceViewModel shooter, MatchHostDeviceViewModel target)
		{
			MatchTeamViewModel team = HostDeviceTeam(shooter);
			_events
				.Where(x => x.Type == ShowEventType.ReconRunScore)
				.ForEach(x => x.FireDeviceSpecific(team, target));
		}

		/// <summary>
		/// Events to fire when a domination tube is takeover by a new team
		/// </summary>
		/// <param name="shooter"></param>
		/// <param name="target"></param>
		public void OnDominationTakeover(MatchHostDeviceViewModel shooter, MatchHostDeviceViewModel target)
		{
			MatchTeamViewModel team = HostDeviceTeam(shooter);

			_events
				.Where(x => x.Type == ShowEventType.DominationTakeover)
				.ForEach(x => x.FireDeviceSpecific(team, target));
		}

		/// <summary>
		/// Events to fire when a domination tube is deactivated
		/// </summary>
		/// <param name="target"></param>
		public void OnDominationTubeDeactivated(MatchHostDeviceViewModel target)
		{
			_events
				.Where(x => x.Type == ShowEventType.DominationTubeDeactivated)
				.ForEach(x => x.FireDeviceSpecific(target));
		}

		/// <summary>
		/// Events to fire when an LTS round is advanced
		/// </summary>
		/// <param name="team"></param>
		/// <param name="target"></param>
		public void OnRoundAdvanced(MatchTeamViewModel team, MatchHostDeviceViewModel target)
		{
			_events
				.Where(x => x.Type == ShowEventType.RoundAdvanced)
				.ForEach(x => x.FireDeviceSpecific(team, target));
		}

		/// <summary>
		/// Events to fire when a target / objective tube is activated
		/// </summary>
		/// <param name="target"></param>
		public void OnTargetActivated(MatchHostDeviceViewModel target)
		{
			_events
				.Where(x => x.Type == ShowEventType.TargetActivated)
				.ForEach(x => x.FireDeviceSpecific(target));
		}

		/// <summary>
		/// Events to fire when a target / objective tube is captured by a new team
		/// </summary>
		/// <param name="shooter"></param>
		/// <param name="target"></param>
		public void OnTargetCaptured(MatchHostDeviceViewModel shooter, MatchHostDeviceViewModel target)
		{
			MatchTeamViewModel team = HostDeviceTeam(shooter);

			_events
				.Where(x => x.Type == ShowEventType.TargetCaptured)
				.ForEach(x => x.FireDeviceSpecific(team, target));
		}

		/// <summary>
		/// Events to fire when a target / objective tube is deactivated
		/// </summary>
		/// <param name="target"></param>
		public void OnTargetDeactivated(MatchHostDeviceViewModel target)
		{
			_events
				.Where(x => x.Type == ShowEventType.TargetDeactivated)
				.ForEach(x => x.FireDeviceSpecific(target));
		}

		/// <summary>
		/// Events to fire when a Juggernaut tube is activated
		/// </summary>
		/// <param name="target"></param>
		public void OnJuggernautActivated(MatchHostDeviceViewModel target)
		{
			_events
				.Where(x => x.Type == ShowEventType.JuggernautActivated)
				.ForEach(x => x.FireDeviceSpecific(target));
		}

		/// <summary>
		/// Events to fire when a Juggernaut tube is hit by a player
		/// </summary>
		/// <param name="shooter"></param>
		/// <param name="target"></param>
		public void OnJuggernautHit(MatchHostDeviceViewModel shooter, MatchHostDeviceViewModel target)
		{
			MatchTeamViewModel team = HostDeviceTeam(shooter);

			_events
				.Where(x => x.Type == ShowEventType.JuggernautHit)
				.ForEach(x => x.FireDeviceSpecific(team, target));
		}

		/// <summary>
		/// Events to fire when a host device is hit when it is out of the game
		/// </summary>
		/// <param name="target"></param>
		public void OnTargetHitOutOfGame(HostDeviceViewModel target)
		{
			_events
				.Where(x => x.Type == ShowEventType.TargetHitOutOfGame)
				.ForEach(x => x.FireDeviceSpecific(target));
		}

		/// <summary>
		/// Events to fire when the device has been won by the player and then is hit again
		/// </summary>
		/// <param name="judge"></param>
		public void OnJudgeDreddActivated(MatchHostDeviceViewModel judge)
		{
			// Fires once per judge id and only in Detonator Hunt. Later hits on the same judge are
			// ignored.
			if (!_judgeDreddsActive.Contains(judge.Id) && _match.GameModeType == GameModeType.DetonatorHunt)
			{
				_judgeDreddsActive.Add(judge.Id);

				_events
					.Where(x => x.Type == ShowEventType.JudgeDreddActivated)
					.ForEach(x => x.FireDeviceSpecific(judge));
			}
		}

		public void OnMatchStop()
		{
			// Sounds are stopped before the end events fire, so the end effects themselves keep
			// playing.
			StopSound();

			// A match that was stopped before it started gets no end effects.
			if (_match.Started.HasValue)
			{
				_events
					.Where(x => x.Type == ShowEventType.MatchEnd)
					.ForEach(x => x.Fire());
			}
		}

		private void OnMatchShot(MatchEventShot ev)
		{
			MatchTeamViewModel shooterTeam = HostDeviceTeam(ev.ShooterHostDevice);
			MatchTeamViewModel _ = HostDeviceTeam(ev.HostDevice);

			// A vest hit takes precedence over role handling. Juggernaut and judge hits go to
			// their own handlers and do not fire the generic hit events.
			if (ev.HitLocation == DeviceHitLocation.Vest)
			{
				_events
					.Where(x => x.Type == ShowEventType.HostDeviceIsHitOnVest)
					.ForEach(x => x.Fire(shooterTeam));
				return;
			}

			if (ev.HostDevice.RoleType == RoleType.Juggernaut)
			{
				OnJuggernautHit(ev.ShooterHostDevice, ev.HostDevice);
				return;
			}

			if (ev.HostDevice.RoleType == RoleType.DetonatorHuntJudge)
			{
				OnJudgeDreddActivated(ev.HostDevice);
				return;
			}

			_events
				.Where(x => x.Type == ShowEventType.Hit)
				.ForEach(x => x.Fire(shooterTeam));
		}

		private void OnMatchKilled(MatchEventKilled ev)
		{
			// A kill without both devices and both teams fires nothing and does not consume the
			// first-kill flag.
			if (ev.ShooterHostDevice == null || ev.HostDevice == null || ev.ShooterHostDevice.Parent == null ||
				ev.HostDevice.Parent == null) return;

			MatchTeamViewModel team = HostDeviceTeam(ev.ShooterHostDevice);
			MatchTeamViewModel deadPlayerTeam = HostDeviceTeam(ev.HostDevice);

			// Only one branch fires per kill, in this priority order. Each branch also requires
			// that an event of its type exists, so a kill falls through to the next kind when the
			// venue configured none.
			if (!_firstPlayerKilled && _events.Any(x => x.Type == ShowEventType.FirstKill))
			{
				_firstPlayerKilled = true;

				_events
					.Where(x => x.Type == ShowEventType.FirstKill)
					.ForEach(x => x.Fire(team));
			}
			else if (ev.HostDevice.Parent.TeamHostDevices != null && ev.HostDevice.Parent.TeamHostDevices
				.All(x => x.IsDead || x.IsPermanantlyDead) && _events.Any(x => x.Type == ShowEventType.WholeTeamKilled))
			{
				_events
					.Where(x => x.Type == ShowEventType.WholeTeamKilled)
					.ForEach(x => x.Fire(deadPlayerTeam));
			}
			else if (ev.HostDevice.IsCarryingFlag && _events.Any(x => x.Type == ShowEventType.KillFlagCarrier))
			{
				_events
					.Where(x => x.Type == ShowEventType.KillFlagCarrier)
					.ForEach(x => x.Fire(team));
			}
			else if (ev.HostDevice.IsPermanantlyDead && _events.Any(x => x.Type == ShowEventType.PlayerEliminated))
			{
				_events
					.Where(x => x.Type == ShowEventType.PlayerEliminated)
					.ForEach(x => x.Fire(deadPlayerTeam));
			}
			else if (ev.ShooterHostDevice.KillStreak > 0 && _events.Any(x => x.Type == ShowEventType.KillStreak && ev.ShooterHostDevice.KillStreak.ToString() == x.ParameterValue))
			{
				_events
					.Where(x => x.Type == ShowEventType.KillStreak)
					.ForEach(x => x.Fire(ev.ShooterHostDevice.KillStreak));
			}
			else if (!ev.HostDevice.IsPermanantlyDead || _events.All(x => x.Type != ShowEventType.PlayerEliminated))
			{
				_events
					.Where(x => x.Type == ShowEventType.Kill)
					.ForEach(x => x.Fire(team));
			}
		}

		private void OnMatchEventForcedDamaged(MatchEventForcedDamaged e)
		{
			MatchTeamViewModel _ = HostDeviceTeam(e.HostDevice);
		}

		private void OnMatchHealed(MatchEventHealed e)
		{
		}

		/// <summary>
		/// A device's team is its Parent. A null device gives a null team.
		/// </summary>
		private MatchTeamViewModel HostDeviceTeam(MatchHostDeviceViewModel host)
		{
			return host?.Parent;
		}

		/// <summary>
		/// The sender must be a DurationDispatchTimer, otherwise the cast throws
		/// InvalidCastException.
		/// </summary>
		public void Match_Tick(object sender, DurationDispatchTimerTickEventArgs e)
		{
			Match_Tick((DurationDispatchTimer)sender, e);
		}

		public void Match_Tick(DurationDispatchTimer timer, DurationDispatchTimerTickEventArgs e)
		{
			// Timed events never fire before the match has a start time.
			if (!_match.Started.HasValue) return;

			// we ignore anything faster than once per second to save overhead
			if (_lastSecond < (int)timer.ElapsedTimeSpan.TotalSeconds) _lastSecond = (int)timer.ElapsedTimeSpan.TotalSeconds;
			else return;

			// Elapsed time counts from 1: at 59.4 s, truncation gives 59, so elapsedSeconds is 60.
			// All checks below use exact equality, so a second skipped between ticks is never
			// fired later.
			int elapsedSeconds = ((int)timer.ElapsedTimeSpan.TotalSeconds) + 1;
			// Remaining time is truncated with no offset, e.g. 30.8 s remaining gives 30.
			int remainingSeconds = ((int)timer.RemainingTimeSpan.TotalSeconds);

			// game timer now has a parameter for displaying a message for X time left
			foreach (MatchShowEvent ev in _events.Where(x => x.Type == ShowEventType.TimeElapsed))
			{
				// The parameter must parse as a positive integer, otherwise the event never fires
				// from the timer.
				if (int.TryParse(ev.ParameterValue, out int pv) && pv > 0 && elapsedSeconds == pv) ev.Fire();
			}

			foreach (MatchShowEvent ev in _events.Where(x => x.Type == ShowEventType.TimeElapsedRepeating))
			{
				// Fires at every multiple of the parameter, e.g. a parameter of 30 fires at 30, 60
				// and 90 seconds.
				if (int.TryParse(ev.ParameterValue, out int pv) && pv > 0 && (elapsedSeconds % pv) == 0)
				{
					ev.Fire();
				}
			}

			foreach (MatchShowEvent ev in _events.Where(x => x.Type == ShowEventType.TimeRemaining))
			{
				if (int.TryParse(ev.ParameterValue, out int pv) && pv > 0 && remainingSeconds == pv) ev.Fire();
			}

			if (elapsedSeconds == 60) OnJailBreakPrisonersActivated();

			// Judges already activated by a shot are skipped by OnJudgeDreddActivated.
			if (elapsedSeconds == 90)
			{
				foreach (MatchHostDeviceViewModel judge in _match.TeamHostDevices.Where(x => x.RoleType == RoleType.DetonatorHuntJudge))
				{
					OnJudgeDreddActivated(judge);
				}
			}
		}

		public void StopSound()
		{
			// Stops sound on every configured event, not only the ones that fired.
			_events.ForEach(x => x.StopSound(true));
		}
	}
}
