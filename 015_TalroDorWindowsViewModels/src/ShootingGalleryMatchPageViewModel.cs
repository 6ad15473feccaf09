/*
 * Runs one shooting gallery match. Play does a five-second countdown on a pool thread and then
 * starts a one-second timer. Each tick lowers the clock, updates every paired target context, and
 * on every fifth tick randomly flips one target to civilian or terrorist. Hit events from clients
 * are matched to the shooter's equipment and to the target pair by Zigbee address. Stop halts the
 * timer and the service, sends a stop message and unsubscribes from hits. The _playEnabled and
 * _stopEnabled flags are toggled by the commands and read by the background countdown.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using TalroDor.Windows.ViewModels.Helpers;
using PelbeNo.Common.Languages;
using PelbeNo.IO.Ports.IP;
using PelbeNo.IO.Ports.Zigbee;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using PelbeNo.IO.Ports.Zigbee.Hail.Messages;
using PelbeNo.Windows.Commands;
using PelbeNo.Common.Extensions;

namespace TalroDor.Windows.ViewModels
{
	public class ShootingGalleryMatchPageViewModel : CombatPageViewModel<ShootingGalleryMatchPageViewModel>
	{
		private readonly short _sessionId;

		private readonly IShootingGalleryService _shootingGalleryService;
		/// <summary>
		/// Keyed by source address; a hit whose EventIndex is already listed for its source is
		/// ignored.
		/// </summary>
		private readonly Dictionary<string, List<int>> _clientEventDictionary = new Dictionary<string, List<int>>();
		private readonly TimeSpan _oneSecondTimeSpan = TimeSpan.FromSeconds(1);
		private readonly Timer _timer;
		private readonly Random _random = new Random();
		private int _counter;
		private bool _playEnabled = true;
		private bool _stopEnabled;

		public ShootingGalleryMatchPageViewModel(IEnumerable<ShootingGalleryEquipmentViewModel> shootingGalleryEquipmentViewModels, IShootingGalleryService shootingGalleryService, short sessionId, IEnumerable<PairedShootingGalleryEquipmentViewModel> pairedShootingGalleryEquipmentViewModels)
			: base(DisplayResources.ShootingGalleryMatchPage, DisplayResources.CompletedMatches, "ShootingGallery")
		{
			_shootingGalleryService = shootingGalleryService;
			_sessionId = sessionId;
			ShootingGalleryMatchEquipmentViewModel = new ShootingGalleryMatchEquipmentViewModel(shootingGalleryEquipmentViewModels);
			var civilianBasicGameFlipDuration = new BasicGameFlipDuration(3, 3, 3);
			var terroristBasicGameFlipDuration = new BasicGameFlipDuration(3, 3, 3);
			PairedShootingGalleryEquipmentViewModels = new ObservableCollection<PairedShootingGalleryStateContext>(pairedShootingGalleryEquipmentViewModels.Select(x => new PairedShootingGalleryStateContext(x, civilianBasicGameFlipDuration, terroristBasicGameFlipDuration)));
			PlayCommand = new RelayCommand(Play, CanPlay);
			StopCommand = new RelayCommand(Stop, CanStop);
			// Created stopped, with infinite due time and period; Play starts it after the
			// countdown.
			_timer = new Timer(TimerCallback, null, Timeout.Infinite, Timeout.Infinite);
			// The clock starts at 01:00:05, and only minutes and seconds matter. The countdown
			// removes 5 s to reach 01:00:00, then 1 min 1 s is added to reach 01:01:01. The first
			// tick fires at once and gives 01:01:00, so the match runs one minute, and the tick
			// that reaches 01:00:00 calls Stop.
			DisplayDateTime = new DateTime(1, 1, 1, 1, 0, 5);
			_shootingGalleryService.StartGame();
		}

		public DateTime DisplayDateTime
		{
			get { return GetValue(x => x.DisplayDateTime); }
			set { SetValue(x => x.DisplayDateTime, value); }
		}

		public ObservableCollection<PairedShootingGalleryStateContext> PairedShootingGalleryEquipmentViewModels { get; private set; }

		public ShootingGalleryMatchEquipmentViewModel ShootingGalleryMatchEquipmentViewModel { get; private set; }

		private bool CanPlay(object arg)
		{
			return _playEnabled;
		}

		private bool CanStop(object arg)
		{
			return _stopEnabled;
		}

		/// <summary>
		/// A hit counts only when both the shooter's equipment and the target pair with a matching
		/// Zigbee address are found; otherwise it is dropped.
		/// </summary>
		private void OnClientEventHit(ClientEventHit obj)
		{
			List<int> integers;
			if (!_clientEventDictionary.TryGetValue(obj.SourceAddress, out integers))
			{
				integers = new List<int>();
				_clientEventDictionary.Add(obj.SourceAddress, integers);
			}

			if (integers.Contains((int) obj.EventIndex))
				return;

			var shootingGalleryEquipmentViewModel = ShootingGalleryMatchEquipmentViewModel.Find(obj.ShotById);
			var pairedShootingGalleryStateContext =
				PairedShootingGalleryEquipmentViewModels.FirstOrDefault(x => x.ZigbeeAddress == obj.SourceAddress);

			if (shootingGalleryEquipmentViewModel != null && pairedShootingGalleryStateContext != null)
				pairedShootingGalleryStateContext.ShotBy(shootingGalleryEquipmentViewModel);
		}

		/// <summary>
		/// Flipping both flags disables Play and enables Stop. The sleeps run on a pool thread so
		/// the UI stays responsive. Hits are subscribed before the countdown, and each countdown
		/// second checks _stopEnabled, so Stop pressed during the countdown returns before the
		/// timer starts.
		/// </summary>
		private void Play(object obj)
		{
			_playEnabled = !_playEnabled;
			_stopEnabled = !_stopEnabled;
			ThreadPool.QueueUserWorkItem(x =>
			{
				new ServerStartGame(_sessionId, 6000).SendRepeated(0, 5);
				EventHub.Subscribe<ClientEventHit>(OnClientEventHit);
				Thread.Sleep(_oneSecondTimeSpan);
				for (var i = 5; i > 0; i--)
				{
					if (!_stopEnabled)
						return;

					DisplayDateTime = DisplayDateTime.Subtract(_oneSecondTimeSpan);
					_shootingGalleryService.CountDown(i);
					Thread.Sleep(_oneSecondTimeSpan);
				}
				_shootingGalleryService.RunGame();
				DisplayDateTime = DisplayDateTime.AddMinutes(1).Add(_oneSecondTimeSpan);
				_timer.Change(TimeSpan.Zero, _oneSecondTimeSpan);
			});
		}

		/// <summary>
		/// Toggles _stopEnabled back, which also makes a running countdown loop exit on its next
		/// check.
		/// </summary>
		private void Stop(object obj)
		{
			_stopEnabled = !_stopEnabled;
			_timer.Change(Timeout.Infinite, Timeout.Infinite);
			_shootingGalleryService.Stop();
			new ServerStopGame(_sessionId).SendRepeated(0, 5);
			EventHub.Unsubscribe<ClientEventHit>(OnClientEventHit);
		}

		/// <summary>
		/// The Stop check does not return, so the rest of that tick still runs. _counter must
		/// exceed 4 before a flip, which means a flip happens every fifth tick and the counter then
		/// resets. Next(0, Count) excludes Count, so the index is always valid for a non-empty
		/// list. Draws of 50 to 99 flip civilian and 0 to 49 flip terrorist, an even split.
		/// </summary>
		private void TimerCallback(object state)
		{
			DisplayDateTime = DisplayDateTime.Subtract(_oneSecondTimeSpan);
			if (DisplayDateTime.Minute <= 0 && DisplayDateTime.Second <= 0)
				Stop(state);

			PairedShootingGalleryEquipmentViewModels.ForEach(x => x.Update());
			_counter++;
			if (_counter <= 4)
				return;

			_counter = 0;
			var next = _random.Next(0, PairedShootingGalleryEquipmentViewModels.Count);
			var pairedShootingGalleryStateContext = PairedShootingGalleryEquipmentViewModels[next];
			next = _random.Next(0, 100);
			if (next >= 50)
			{
				pairedShootingGalleryStateContext.FlipCivilian();
				return;
			}
			pairedShootingGalleryStateContext.FlipTerrorist();
		}
	}
}
