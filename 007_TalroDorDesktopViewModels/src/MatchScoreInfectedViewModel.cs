/*
 * Runs the Infected game mode on top of the shared match scoring. When the match starts, one
 * random survivor is infected, and every survivor shot after that is moved to the infected team. A
 * survivor who kills an infected player regains health. Kills and respawns run as background work
 * items: each queues the device for a kill, waits a fixed respawn delay, then requests a revive. A
 * 750 ms timer re-sends any revive whose last request is at least 500 ms old until
 * PlayerServerRespawned confirms it, so the shared _playersToRevive list is guarded by a lock. The
 * game ends when the survivors-remaining score reaches zero.
 */
using TalroDor.Common.Services;
using TalroDor.Desktop.ViewModels.Helpers;
using TalroDor.Mobile.Common.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;
using PelbeNo.Windows.Utility;
using EnumerableExtensions = PelbeNo.Windows.Extensions.ObservableCollectionExtensions;

namespace TalroDor.Desktop.ViewModels
{
	public class MatchScoreInfectedViewModel : MatchScoreViewModel
	{
		private readonly MatchStandardPageViewModel _match;
		/// <summary>
		/// Runs from Init until the game completes; each Elapsed event re-requests stale revives
		/// and, with no synchronizing object set, is raised on a pool thread.
		/// </summary>
		private readonly System.Timers.Timer _reviveCheckTimer;
		
		/// <summary>
		/// Set while the countdown flashing loop should keep running; the loop checks it on each
		/// pass, so clearing it ends the loop after its current sleep.
		/// </summary>
		private bool _lightUpPlayersRunning;

		private const int InfectedStartingHealth = 100;
		private const int SurvivorsStartingHealth = 100;
		/// <summary>
		/// Delay between a kill and the revive request, used both when a survivor is infected and
		/// when an infected player is shot.
		/// </summary>
		private const int InfectedRespawnTimeMilliseconds = 5 * 1000;
		private const int HealthReturnedForKillingInfected = 50;
		private const int TimeBetweenPlayerLightupMilliseconds = 100;

		#region Properties

		public MatchTeamViewModel InfectedTeam => GetMatchTeamViewModelByRoleType(RoleType.Infected);

		public MatchTeamViewModel SurvivorsTeam => GetMatchTeamViewModelByRoleType(RoleType.Survivor);

		public ScoreIntViewModel SurvivorsRemaining
		{
			get { return GetValue<MatchScoreInfectedViewModel, ScoreIntViewModel>(c => c.SurvivorsRemaining); }
			set { SetValue<MatchScoreInfectedViewModel, ScoreIntViewModel>(c => c.SurvivorsRemaining, value); }
		}

		public string InfectedDetailDisplay
		{
			get
			{
				// With 3 infected this gives the localized label followed by "(3)"; with 0 it
				// shows "--" instead of a count.
				var countDisplay = InfectedTeam.Count == 0 ? "--" : string.Format("({0})", InfectedTeam.Count);
				return string.Format("{0} {1}", DisplayResources.Infected, countDisplay);
			}
		}

		/// <summary>
		/// Gives 0 when no infected team is found.
		/// </summary>
		public int AmountOfInfectedPlayers => InfectedTeam?.Count ?? 0;
		public int AmountOfPlayers => SurvivorsTeam.Count + AmountOfInfectedPlayers;

		#endregion

		public MatchScoreInfectedViewModel(MatchStandardPageViewModel match)
			: base(match.GameModeType, match.MatchType, match.LeftSideTeamGroup, match.RightSideTeamGroup)
		{
			// Only the solo-winning Infected mode is supported; any other combination fails
			// construction with an exception.
			if (match.WinningMode != WinningMode.Solo || match.GameModeType != GameModeType.Infected) throw new InvalidOperationException("Wrong Mode Set for Infected");

			_match = match;
			_reviveCheckTimer = new System.Timers.Timer(750);
			_reviveCheckTimer.Elapsed += ReviveCheckTimerOnElapsed;
		}


		/// <summary>
		/// Order matters: survivor health is set before the score view model captures the starting
		/// survivor count, and the revive timer starts only after both.
		/// </summary>
		public override void Init()
		{
			base.Init();
			UpdateSurvivorPlayersHealth();
			CreateScoreViewModel();

			StartReviveCheckTimer();
		}

		public override void StartCountdown()
		{
			base.StartCountdown();
			// Survivors flash in random order through the countdown until RandomlyInfectPlayer
			// stops the loop at match start.
			StartLightupPlayers();
		}

		public override void StartMatch()
		{
			base.StartMatch();
			RandomlyInfectPlayer();
		}

		public override void Stop()
		{
			base.Stop();
			// Halting both queues stops any further kill or revive requests from going out before
			// every device is returned to idle flashing.
			_matchHostDeviceViewModelKillQueue.Stop();
			_matchHostDeviceViewModelRespawnQueue.Stop();

			TurnOffAllFlashing();
		}

		private void TurnOffAllFlashing()
		{
			_lightUpPlayersRunning = false;
			ThreadPool.QueueUserWorkItem(s => new ServerFlash(ServerFlashType.IdleFlashing).SendRepeated());
		}

		/// <summary>
		/// Stops the countdown flashing first, which waits one flash interval, then infects one
		/// survivor chosen by index; the upper bound of Random.Next is exclusive, so with 4
		/// survivors the index is 0 to 3.
		/// </summary>
		private void RandomlyInfectPlayer()
		{
			ThreadPool.QueueUserWorkItem(s =>
			{
				StopLightingUpPlayers();

				var amount = SurvivorsTeam.Count;
				var index = Random.Next(0, amount);
				var device = SurvivorsTeam.TeamHostDevices.ElementAt(index);
				InfectPlayer(device);
			});
		}

		private void StartLightupPlayers()
		{
			// The lock makes the check-and-set atomic, so overlapping countdown starts launch only
			// one flashing loop.
			lock (this)
			{
			    if (_lightUpPlayersRunning) return;
				_lightUpPlayersRunning = true;
			}

			ThreadPool.QueueUserWorkItem(s =>
			{
				// The survivor count is read once, so indexes are based on the team size at the
				// moment flashing began.
				int amount = SurvivorsTeam.Count;

				// Prevents flashing the same devices back to back.
				var flashDeviceIndexes = new List<int>();
				while (_lightUpPlayersRunning)
				{
					// Once every index has been used, the round starts over; with 3 survivors a
					// round might flash 2, 0, 1 before the list is cleared.
					if (flashDeviceIndexes.Count >= amount) flashDeviceIndexes.Clear();

					int index;
					do index = Random.Next(0, amount); while (flashDeviceIndexes.Contains(index));
					flashDeviceIndexes.Add(index);

					var device = SurvivorsTeam.TeamHostDevices.ElementAt(index);
					device.Flash(ServerFlashType.FlashPretty3);
					Thread.Sleep(TimeBetweenPlayerLightupMilliseconds);
				}
			});
		}

		private void StopLightingUpPlayers()
		{
			_lightUpPlayersRunning = false;
			// Sleeping one flash interval lets a loop pass that is already sleeping reach its flag
			// check before the caller goes on.
			Thread.Sleep(TimeBetweenPlayerLightupMilliseconds);
		}

		private void UpdateSurvivorPlayersHealth()
		{
			SurvivorsTeam.TeamHostDevices.ForEach(x => x.UpdateCurrentAndRespawnHealth(SurvivorsStartingHealth));
		}

		private void CreateScoreViewModel()
		{
			// The remaining-survivors score starts at the current survivor team size and counts
			// down as players are infected.
			SurvivorsRemaining = new ScoreIntViewModel(SurvivorsTeam, SurvivorsTeam.Count);
		}

		public override IEnumerable<MatchTeamViewModel> GetMatchWinners()
		{
			// The infected win only once the survivors team is empty; otherwise the survivors win.
			yield return SurvivorsTeam.Count == 0 ? InfectedTeam : SurvivorsTeam;
		}

		public override bool IsGameComplete()
		{
			var gameIsComplete = SurvivorsRemaining.Score == 0;
			// Stopping the timer here ends revive retries once the last survivor has fallen.
			if (gameIsComplete) StopReviveCheckTimer();
			return gameIsComplete;
		}

		public override bool AcceptServerKilled(MatchHostDeviceViewModel device)
		{
			// The reported kill makes the queued kill request unnecessary; the kill is accepted
			// only if the device was not already dead.
			_matchHostDeviceViewModelKillQueue.RemoveFromQueue(device);

			return !device.IsDead;
		}

		public void PlayerKilled(MatchHostDeviceViewModel shooterDevice, MatchHostDeviceViewModel shotDevice)
		{
			// A shot survivor becomes infected. A shot infected player respawns as infected after
			// the delay, and the shooter is healed by HealthReturnedForKillingInfected (50).
			if (shotDevice.Parent == SurvivorsTeam) InfectPlayer(shotDevice);
			else
			{
				shooterDevice.MarkHealed(HealthReturnedForKillingInfected, true);
				KillInfected(shotDevice);
			}
		}

		private void InfectPlayer(MatchHostDeviceViewModel device)
		{
			// Runs on a pool thread because the respawn delay sleeps for five seconds.
			ThreadPool.QueueUserWorkItem(s =>
			{
				KillPlayer(device);
				System.Threading.Thread.Sleep(InfectedRespawnTimeMilliseconds);

				device.RoleType = RoleType.Infected;
				SurvivorsRemaining.DecrementScore();
				device.ChangeTeam(InfectedTeam);
				device.UpdateIrTaticalRecord(_match.MatchSessionId);
				device.UpdateCurrentAndRespawnHealth(InfectedStartingHealth);

				// Remove returns false when the device is not in the survivors list. If it is not
				// among the infected either, an error report is emailed and the device is added to
				// neither list.
				var survivorRemove = SurvivorsTeam.Remove(device);
				if (survivorRemove)
				{
					InfectedTeam.Add(device);
				}
				else if (!InfectedTeam.Contains(device))
				{
					_emailService.SendError("ICE 2.0", "MatchScoreInfectedViewModel.InfectPlayer", new CombatDesktopException($"device: {device.DeviceType}"));
				}

				// Both properties are computed from team counts, so their change notifications are
				// raised by hand.
				OnPropertyChanged<MatchScoreInfectedViewModel, string>(x => x.InfectedDetailDisplay);
				OnPropertyChanged<MatchScoreInfectedViewModel, int>(x => x.AmountOfInfectedPlayers);

				RevivePlayerAsInfected(device);
			});
		}

		private void KillInfected(MatchHostDeviceViewModel device)
		{
			ThreadPool.QueueUserWorkItem(s =>
			{
				TurnOffFlashing(device);
				KillPlayer(device);
				Thread.Sleep(InfectedRespawnTimeMilliseconds);
				RevivePlayerAsInfected(device);
			});
		}

		private void KillPlayer(MatchHostDeviceViewModel device)
		{
			_matchHostDeviceViewModelKillQueue.AddToQueue(device);
		}

		/// <summary>
		/// Adds a time-stamped entry for the retry timer, moves the device from the kill queue to
		/// the respawn queue, and asks it to show its current health. The timer calls this again
		/// for unconfirmed entries, and each call adds a fresh entry.
		/// </summary>
		private void RevivePlayerAsInfected(MatchHostDeviceViewModel device)
		{
			lock (_playersToRevive)
			{
				_playersToRevive.Add(new PlayerToRevive(device));
			}

			_matchHostDeviceViewModelKillQueue.RemoveFromQueue(device);
			_matchHostDeviceViewModelRespawnQueue.AddToQueue(device);
			_serverFlashAndAcknowledgementSenderCollection.Add(device.ZigbeeAddress, ServerFlashType.ShowCurrentHealth);
			_match.SizeToFitScreen();
		}

		/// <summary>
		/// On confirmation from the device, it is dropped from the respawn queue and every pending
		/// revive entry for it is removed, which ends the timer's retries.
		/// </summary>
		public void PlayerServerRespawned(MatchHostDeviceViewModel hostDevice)
		{
			_matchHostDeviceViewModelRespawnQueue.RemoveFromQueue(hostDevice);
			lock (_playersToRevive)
			{
				var deviceToRemove = _playersToRevive.Where(x => x.HostDevice == hostDevice).ToArray();
				EnumerableExtensions.RemoveRange(_playersToRevive, deviceToRemove);
			}
		}

		private readonly List<PlayerToRevive> _playersToRevive = new List<PlayerToRevive>();
		
		private void StartReviveCheckTimer()
		{
			_reviveCheckTimer.Start();
		}
		private void StopReviveCheckTimer()
		{
			_reviveCheckTimer.Stop();
		}
		
		private void ReviveCheckTimerOnElapsed(object sender, System.Timers.ElapsedEventArgs elapsedEventArgs)
		{
			PlayerToRevive[] items;
			lock (_playersToRevive)
			{
				// Entries at least 500 ms old are taken out under the lock and re-sent outside it,
				// because RevivePlayerAsInfected takes the same lock to add the new entry. A
				// re-sent entry is about 750 ms old at the next tick, so an unconfirmed revive
				// repeats once per tick.
				items = _playersToRevive.Where(x => (DateTime.Now - x.ReviveSentTime).TotalMilliseconds >= 500).ToArray();
				EnumerableExtensions.RemoveRange(_playersToRevive, items);
			}

			items.ForEach(x => RevivePlayerAsInfected(x.HostDevice));
		}
		
		/// <summary>
		/// Pairs a device with the time its revive was last requested.
		/// </summary>
		private class PlayerToRevive
		{
			public PlayerToRevive(MatchHostDeviceViewModel device)
			{
				ReviveSentTime = DateTime.Now;
				HostDevice = device;
			}

			public DateTime ReviveSentTime { get; private set; }
			public MatchHostDeviceViewModel HostDevice { get; private set; }
		}

		private void TurnOffFlashing(MatchHostDeviceViewModel device)
		{
			device.Flash(ServerFlashType.IdleFlashing);
		}

		private readonly ServerFlashAndAcknowledgementSenderCollection _serverFlashAndAcknowledgementSenderCollection = new ServerFlashAndAcknowledgementSenderCollection();
		private readonly MatchHostDeviceViewModelKillQueue _matchHostDeviceViewModelKillQueue = new MatchHostDeviceViewModelKillQueue();
		private readonly MatchHostDeviceViewModelRespawnQueue _matchHostDeviceViewModelRespawnQueue = new MatchHostDeviceViewModelRespawnQueue();
		private readonly IEmailService _emailService = PelbeNo.Common.Container.GetObject<IEmailService>();

		#region Reset

		public override void Reset()
		{
			base.Reset();

			// Team changes run on the UI thread. Every infected device moves back to the
			// survivors, health is restored, and the score is rebuilt from the restored count.
			UiThread.Invoke(() =>
			{
				SurvivorsTeam.AddRange(InfectedTeam.TeamHostDevices);
				InfectedTeam.Clear();
				
				UpdateSurvivorPlayersHealth();
				CreateScoreViewModel();
			});
		}

		#endregion

		#region Dispose

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			_serverFlashAndAcknowledgementSenderCollection.Dispose();
			_matchHostDeviceViewModelKillQueue.Dispose();
			_matchHostDeviceViewModelRespawnQueue.Dispose();
		}

		#endregion
	}
}
