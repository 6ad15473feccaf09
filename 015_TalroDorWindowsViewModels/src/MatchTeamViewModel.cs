/*
 * Wraps a team and its host devices for display during a match, building a
 * MatchHostDeviceViewModel per device and summing the devices' counters into team totals that are
 * recomputed on every read. Team-wide commands are passed on to every device in the collection.
 * Per-device property changes are turned into change notifications for the matching team total,
 * but handlers are attached only in the first constructor, to the devices loaded by then. The
 * parameterless constructor, which every other constructor chains to, subscribes to
 * system-information events so that DisplayFakeHeartRate stays current, and Dispose removes that
 * subscription.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Extensions;
using PelbeNo.Windows.ViewModels;
using TalroDor.Windows.ViewModels.EventArguments;
using TalroDor.Windows.ViewModels.Extensions;
using TalroDor.Windows.ViewModels.Interfaces;
using IMatchHostDevice = TalroDor.Common.Interfaces.IMatchHostDevice;
using PelbeNo.Common.Extensions;
using Container = PelbeNo.Common.Container;
using Utility = PelbeNo.Common.Utility;

using TalroDor.Data.Interfaces;

namespace TalroDor.Windows.ViewModels
{
	public class MatchTeamViewModel : BaseViewModel<MatchTeamViewModel>, IMatchTeam
	{
		/// <summary>
		/// Read only by GetLeaderboardRowHeight, which uses it to work out how many rows of teams
		/// share the leaderboard.
		/// </summary>
		internal int TeamCount;

		private readonly IEventHub _eventHub;

		#region Constructors

		/// <summary>
		/// Chains to the next constructor with host devices included and a disabled delete command.
		/// It then records the game mode and whether any role is Human, both of which TeamKills
		/// needs for its doubling rule.
		/// </summary>
		public MatchTeamViewModel(TeamViewModel team, int teamCount, TalroDor.Common.Enums.Views currentView, bool displayFakeHeartRate)
			: this(team, true, RelayCommand.DisabledCommand)
		{
			DisplayFakeHeartRate = displayFakeHeartRate;
			TeamCount = teamCount;

			CurrentView = currentView;

			GameModeType = team.GameMode.Type;
			HasGoodGuys = team.Roles.Any(x => x.RoleType == RoleType.Human);

			// Only this constructor hooks device changes, so only teams built here raise
			// notifications for their totals.
			foreach (var matchHostDevice in MatchHostDevices)
			{
				matchHostDevice.PropertyChanged += DeviceOnPropertyChanged;
			}
		}

		/// <summary>
		/// When includeHostDevices is true, each team host device is wrapped and the list is
		/// ordered by PlayerName. When it is false, the team starts with an empty collection.
		/// </summary>
		public MatchTeamViewModel(TeamViewModel team, bool includeHostDevices, ICommand deleteDeviceCommand)
			: this()
		{
			TeamNumber = team.TeamNumber;
			Name = team.TeamName;
			Color = team.Color;
			DisplayType = team.DisplayType;
			DeleteDeviceCommand = deleteDeviceCommand;

			if (includeHostDevices)
			{
				MatchHostDevices.AddRange(team.TeamHostDevices.Select(x => new MatchHostDeviceViewModel(x, this)).OrderBy(x => x.PlayerName));
			}
		}

		/// <summary>
		/// Copies from an existing team. TeamNumber, GameModeType and HasGoodGuys are not copied,
		/// so TeamKills is never doubled for a team built this way. Devices keep their given order.
		/// </summary>
		public MatchTeamViewModel(IMatchTeam matchTeam, int teamCount, TalroDor.Common.Enums.Views currentView, bool displayFakeHeartRate)
			: this()
		{
			Name = matchTeam.Name;
			Color = matchTeam.Color;
			CurrentView = currentView;
			DisplayType = matchTeam.DisplayType;
			DisplayFakeHeartRate = displayFakeHeartRate;
			TeamCount = teamCount;

			MatchHostDevices.AddRange(matchTeam.MatchHostDevices.Select(x => new MatchHostDeviceViewModel(x, this)));
		}
		/// <summary>
		/// Runs first for every other constructor, so the collection exists before devices are
		/// added. Each instance gets a new Guid and its own event-hub subscription.
		/// </summary>
		public MatchTeamViewModel()
		{
			MatchHostDevices = new ObservableCollection<MatchHostDeviceViewModel>();

			Id = Guid.NewGuid();

			PingCommand = new RelayCommand(p => PingTeam());
			ShockCommand = new RelayCommand(p => ShockTeam());
			KillCommand = new RelayCommand(p => KillTeam());
			ReviveCommand = new RelayCommand(p => ReviveTeam());
			HitCommand = new RelayCommand(p => HitTeam());
			HealCommand = new RelayCommand(p => HealTeam());

			// Setup which events we want to know about
			_eventHub = Container.GetObject<IEventHub>();
			// Dispose(true) removes this subscription.
			_eventHub.Subscribe<SystemInformationChangedEventArgs>(OnSystemInformationChanged);
		}

		private void OnSystemInformationChanged(SystemInformationChangedEventArgs systemInformationChangedEventArgs)
		{
			DisplayFakeHeartRate = systemInformationChangedEventArgs.SystemInformation.DisplayFakeHeartRate;
		}

		#endregion Constructors

		public Guid Id { get; set; }

		public byte TeamNumber
		{
			get { return GetValue<byte>(c => c.TeamNumber); }
			set { SetValue(c => c.TeamNumber, value); }
		}

		public GameModeTeamDisplayType DisplayType
		{
			get { return GetValue<GameModeTeamDisplayType>(c => c.DisplayType); }
			set { SetValue(c => c.DisplayType, value); }
		}

		public GameModeType GameModeType
		{
			get { return GetValue<GameModeType>(c => c.GameModeType); }
			set { SetValue(c => c.GameModeType, value); }
		}

		public IEnumerable<IMatchHostDevice> GetMatchHostDevices()
		{
			// Leaves out devices marked Ignore. The LINQ query is deferred, so it reflects the
			// collection as it stands when it is enumerated.
			var items = MatchHostDevices.Where(x => x.Ignore == false);
			return items;
		}

		/// <summary>
		/// Has no storage of its own; the value is converted to and from ColorBrush.
		/// </summary>
		public TeamColor Color
		{
			get { return ColorBrush.ToTeamColor(); }
			set { ColorBrush = value.ToBrush(); }
		}

		public string Name
		{
			get { return GetValue<string>(c => c.Name); }
			set { SetValue(c => c.Name, value); }
		}

		public System.Windows.Media.Brush ColorBrush
		{
			get { return GetValue<System.Windows.Media.Brush>(c => c.ColorBrush); }
			// Color is passed to SetValue alongside the brush because Color is derived from it.
			set { SetValue(c => c.ColorBrush, value, c => c.Color); }
		}

		public ObservableCollection<MatchHostDeviceViewModel> MatchHostDevices
		{
			get { return GetValue<ObservableCollection<MatchHostDeviceViewModel>>(c => c.MatchHostDevices); }
			set { SetValue(c => c.MatchHostDevices, value); }
		}

		public MatchHostDeviceViewModel SelectedHostDevice
		{
			get { return GetValue<MatchHostDeviceViewModel>(c => c.SelectedHostDevice); }
			set { SetValue(c => c.SelectedHostDevice, value); }
		}

		public int TeamKills
		{
			get
			{
				// Sums all device kills and doubles the result in Hunters mode when the team has a
				// Human role. For example, kills of 3 and 4 give 7, or 14 under that rule.
				var isHunters = GameModeType == GameModeType.Hunters && HasGoodGuys;
				return MatchHostDevices.Aggregate(0, (current, x) => current + x.Kills)
					   *
					   (isHunters
							? 2
							: 1);
			}
		}

		/// <summary>
		/// These totals are computed on read. Their change notifications come from
		/// DeviceOnPropertyChanged.
		/// </summary>
		public int TeamTimesKilled
		{
			get { return MatchHostDevices.Aggregate(0, (current, x) => current + x.TimesKilled); }
		}

		public int TeamTimesHit
		{
			get { return MatchHostDevices.Aggregate(0, (current, x) => current + x.TimesHit); }
		}

		public int TeamTimesRevived
		{
			get { return MatchHostDevices.Aggregate(0, (current, x) => current + x.TimesRevived); }
		}

		public int TeamTimesHealed
		{
			get { return MatchHostDevices.Aggregate(0, (current, x) => current + x.TimesHealed); }
		}

		public bool Winner
		{
			get { return GetValue<bool>(c => c.Winner); }
			set { SetValue(c => c.Winner, value); }
		}

		/// <summary>
		/// DeviceOnPropertyChanged raises no change for Score, so this total is not announced when
		/// a device's score moves.
		/// </summary>
		public int TeamScore
		{
			get { return MatchHostDevices.Aggregate(0, (current, x) => current + x.Score); }
		}

		/// <summary>
		/// Exposes every device, ignored ones included, unlike GetMatchHostDevices.
		/// </summary>
		IEnumerable<IMatchHostDevice> IMatchTeam.MatchHostDevices
		{
			get { return MatchHostDevices; }
		}

		#region Commands

		public ICommand PingCommand
		{
			get { return GetValue<ICommand>(c => c.PingCommand); }
			set { SetValue(c => c.PingCommand, value); }
		}

		public ICommand ShockCommand
		{
			get { return GetValue<ICommand>(c => c.ShockCommand); }
			set { SetValue(c => c.ShockCommand, value); }
		}

		public ICommand KillCommand
		{
			get { return GetValue<ICommand>(c => c.KillCommand); }
			set { SetValue(c => c.KillCommand, value); }
		}

		public ICommand ReviveCommand
		{
			get { return GetValue<ICommand>(c => c.ReviveCommand); }
			set { SetValue(c => c.ReviveCommand, value); }
		}

		public ICommand HitCommand
		{
			get { return GetValue<ICommand>(c => c.HitCommand); }
			set { SetValue(c => c.HitCommand, value); }
		}

		public ICommand HealCommand
		{
			get { return GetValue<ICommand>(c => c.HealCommand); }
			set { SetValue(c => c.HealCommand, value); }
		}

		/// <summary>
		/// Computed on read from TeamCount and the device count. No change notification is raised
		/// when either of them changes.
		/// </summary>
		public int LeaderboardRowHeight
		{
			get { return GetLeaderboardRowHeight(); }
		}

		#endregion Commands

		#region Summary Properties

		public TalroDor.Common.Enums.Views CurrentView
		{
			get { return GetValue<TalroDor.Common.Enums.Views>(c => c.CurrentView); }
			set { SetValue(c => c.CurrentView, value); }
		}

		public bool DisplayFakeHeartRate
		{
			get { return GetValue<bool>(c => c.DisplayFakeHeartRate); }
			set { SetValue(c => c.DisplayFakeHeartRate, value); }
		}

		public ICommand DeleteDeviceCommand
		{
			get { return GetValue<ICommand>(c => c.DeleteDeviceCommand); }
			set { SetValue(c => c.DeleteDeviceCommand, value); }
		}

		public bool IsVisible
		{
			// A team with no visible devices shows only when ForceVisible is set.
			get { return MatchHostDevices.Any(d => d.IsVisible) || ForceVisible; }
		}

		public bool ForceVisible
		{
			get { return GetValue<bool>(c => c.ForceVisible); }
			set { SetValue(c => c.ForceVisible, value); }
		}

		public double TeamSniperRating
		{
			get
			{
				// Averages across all devices. An empty collection makes Average throw
				// InvalidOperationException.
				var result = MatchHostDevices.Average(x => x.SniperRating);
				return result;
			}
		}

		public string TeamSniperRatingDisplay
		{
			get
			{
				// "F0" rounds to a whole number, so 72.6 becomes "73".
				var result = TeamSniperRating.ToString("F0");
				return result;
			}
		}

		private bool HasGoodGuys { get; set; }

		#endregion Summary Properties

		#region Functions

		public void Sort()
		{
			// Does nothing outside the leaderboard view. The reorder and renumbering run through
			// Utility.UiThread.Invoke, because a WPF-bound ObservableCollection must be changed on
			// its dispatcher thread.
			if (MatchHostDevices == null || CurrentView != TalroDor.Common.Enums.Views.Leaderboard)
			{
				return;
			}

			Utility.UiThread.Invoke(() =>
				                        {
					                        MatchHostDevices.BubbleSort();
					                        // Positions run from 1 to n in the order left by
					                        // BubbleSort.
					                        var position = 1;
					                        foreach (var matchHostDevice in MatchHostDevices)
					                        {
						                        matchHostDevice.Position = position++;
					                        }
				                        });
		}

		public void ChangeCurrentView(TalroDor.Common.Enums.Views view)
		{
			// The view is set before Sort runs because Sort checks CurrentView. Afterwards the
			// first device is selected, or null if the team has no devices.
			CurrentView = view;
			Sort();
            SelectedHostDevice = MatchHostDevices.FirstOrDefault();
		}

		private int GetLeaderboardRowHeight()
		{
			// Teams are laid out two to a row, and there is at least one row, so a TeamCount of 0
			// still gives 1. The thresholds use integer division. With 4 teams there are 2 rows
			// and the limits become 10, 15, 20, 25 and 30, so 12 devices give a height of 30. With
			// 3 rows the first limit is 20/3 = 6.
			var numberOfRows = Math.Max((int)Math.Ceiling(TeamCount / 2.0), 1);
			if (MatchHostDevices.Count <= 20 / numberOfRows)
			{
				return 40;
			}
			if (MatchHostDevices.Count <= 30 / numberOfRows)
			{
				return 30;
			}
			if (MatchHostDevices.Count <= 40 / numberOfRows)
			{
				return 23;
			}
			if (MatchHostDevices.Count <= 50 / numberOfRows)
			{
				return 20;
			}
			if (MatchHostDevices.Count <= 60 / numberOfRows)
			{
				return 15;
			}
			return 12;
		}

		#endregion Functions

		#region Command Implementations

		/// <summary>
		/// Each team command acts on every device, ignored ones included.
		/// </summary>
		protected void PingTeam()
		{
			foreach (var item in MatchHostDevices)
			{
				item.Ping();
			}
		}

		protected void ShockTeam()
		{
			foreach (var item in MatchHostDevices)
			{
				item.Shock();
			}
		}

		protected void KillTeam()
		{
			foreach (var item in MatchHostDevices)
			{
				// Kill is called with null for every device.
				item.Kill(null);
			}
		}

		protected void ReviveTeam()
		{
			foreach (var item in MatchHostDevices)
			{
				item.Revive();
			}
		}

		protected void HitTeam()
		{
			foreach (var item in MatchHostDevices)
			{
				item.Hit();
			}
		}

		protected void HealTeam()
		{
			foreach (var item in MatchHostDevices)
			{
				item.Heal();
			}
		}

		#endregion Command Implementations

		#region Event Handlers

		/// <summary>
		/// Maps each device counter name to the team total built from it. Other property names are
		/// ignored. A SniperRatingDisplay change is announced as TeamSniperRatingDisplay.
		/// </summary>
		private void DeviceOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
		{
			if (propertyChangedEventArgs.PropertyName == GetPropertyName<MatchHostDeviceViewModel>(x => x.Kills))
			{
				OnPropertyChanged(c => c.TeamKills);
			}

			if (propertyChangedEventArgs.PropertyName == GetPropertyName<MatchHostDeviceViewModel>(x => x.TimesKilled))
			{
				OnPropertyChanged(c => c.TeamTimesKilled);
			}

			if (propertyChangedEventArgs.PropertyName == GetPropertyName<MatchHostDeviceViewModel>(x => x.TimesHit))
			{
				OnPropertyChanged(c => c.TeamTimesHit);
			}

			if (propertyChangedEventArgs.PropertyName == GetPropertyName<MatchHostDeviceViewModel>(x => x.TimesRevived))
			{
				OnPropertyChanged(c => c.TeamTimesRevived);
			}

			if (propertyChangedEventArgs.PropertyName == GetPropertyName<MatchHostDeviceViewModel>(x => x.TimesHealed))
			{
				OnPropertyChanged(c => c.TeamTimesHealed);
			}

			if (propertyChangedEventArgs.PropertyName == GetPropertyName<MatchHostDeviceViewModel>(x => x.SniperRatingDisplay))
			{
				OnPropertyChanged(x => x.TeamSniperRatingDisplay);
			}
		}

		#endregion Event Handlers

		#region BaseViewModel

		/// <summary>
		/// The lock and the Disposed check make repeated calls return at once. The hub subscription
		/// is removed only when disposing is true, and base disposal runs inside the lock.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			lock (this)
			{
				if (Disposed)
				{
					return;
				}

				if (disposing)
				{
					// Unsubscribe from all events
					_eventHub.Unsubscribe<SystemInformationChangedEventArgs>(OnSystemInformationChanged);
				}

				// Allow base to dispose
				base.Dispose(disposing);
			}
		}
		#endregion BaseViewModel
	}
}
