/*
 * Wraps one team of a match for the desktop views: it holds the team's roles, each with its host
 * devices, and sums their per-device statistics into team totals, a top scorer and a display name.
 * Construction chains from the parameterless constructor (empty roles, team-wide commands, a
 * system-information subscription), through copying a game-mode team and wrapping its roles, to
 * the match-setup values. Each role added through Add(MatchTeamRoleViewModel) has its property
 * changes relayed as team-level change notifications, so bindings to the totals refresh.
 * ToMatchTeam turns the live state into a data-layer MatchTeam, and Dispose drops the event-hub
 * subscription.
 */
using TalroDor.Common.Interfaces;
using TalroDor.Data;
using TalroDor.Data.Services;
using TalroDor.Desktop.ViewModels.EventArguments;
using TalroDor.Desktop.ViewModels.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Extensions;
using PelbeNo.Windows.ViewModels;
using Container = PelbeNo.Common.Container;

namespace TalroDor.Desktop.ViewModels
{
    public class MatchTeamViewModel : BaseViewModel<MatchTeamViewModel>, TalroDor.Common.Interfaces.IMatchTeam
    {
        /// <summary>
        /// Kept so Dispose can unsubscribe the same handler registered in the parameterless
        /// constructor.
        /// </summary>
        private readonly IEventHub _eventHub;
        private readonly SystemInformation systemInformation;

        /// <summary>
        /// Used for match setup: chains to the copying constructor with host devices included and a
        /// disabled delete command, then stores the setup flags and context after the roles already
        /// exist.
        /// </summary>
        public MatchTeamViewModel(GameModeTeamViewModel team, MatchSetupPageViewModelContext context, int teamCount, bool displayFakeHeartRate, bool enableDeathStreak)
            : this(team, true, RelayCommand.DisabledCommand)
        {
            DisplayFakeHeartRate = displayFakeHeartRate;
            EnableDeathStreak = enableDeathStreak;
            TeamCount = teamCount;
            Context = context;
            IsHalloweenTeam = team.IsHalloweenTeam;
        }

        /// <summary>
        /// Copies the game-mode team's settings, then wraps each of its roles; every role goes
        /// through Add so its PropertyChanged is relayed. The Id taken from the team replaces the
        /// random one the parameterless constructor gave.
        /// </summary>
        public MatchTeamViewModel(GameModeTeamViewModel team, bool includeHostDevices, ICommand deleteDeviceCommand)
            : this()
        {
            TeamNumber = team.TeamNumber;
            Name = team.Name;
            TeamColor = team.TeamColor;
            DisplayType = team.DisplayType;
            DeleteDeviceCommand = deleteDeviceCommand;
            CanEdit = team.CanEdit;
            Id = team.Id;
            GameModeCategory = team.GameModeCategory;
            GameModeType = team.GameModeType;
            IsHalloweenTeam = team.IsHalloweenTeam;
            SystemInformation = Container.GetObject<ISystemInformationService>().GetSystemInformation();

            team.Roles.ForEach(x => Add(new MatchTeamRoleViewModel(x, this, includeHostDevices)));
            // A team with a health-deposit role is kept visible even while none of its devices are
            // visible (see IsVisible).
            ForceVisible = team.Roles.Any(x => x.RoleType == RoleType.HealthDeposit);
        }

        /// <summary>
        /// Runs first in every constructor chain, so Roles, a fresh Id, the six team-wide commands
        /// and the event subscription are always in place before any team data is copied.
        /// </summary>
        public MatchTeamViewModel()
        {
            Roles = new ObservableCollection<MatchTeamRoleViewModel>();
            Id = Guid.NewGuid();
            PingCommand = new RelayCommand(p => PingTeam());
            ShockCommand = new RelayCommand(p => ShockTeam());
            KillCommand = new RelayCommand(p => KillTeam());
            ReviveCommand = new RelayCommand(p => ReviveTeam());
            HitCommand = new RelayCommand(p => HitTeam());
            HealCommand = new RelayCommand(p => HealTeam());
            _eventHub = Container.GetObject<IEventHub>();
            _eventHub.Subscribe<SystemInformationChangedEventArgs>(OnSystemInformationChanged);
        }

        /// <summary>
        /// Keeps DisplayFakeHeartRate in step with the system information published through the
        /// event hub, replacing the value given at construction.
        /// </summary>
        private void OnSystemInformationChanged(SystemInformationChangedEventArgs systemInformationChangedEventArgs)
        {
            DisplayFakeHeartRate = systemInformationChangedEventArgs.SystemInformation.DisplayFakeHeartRate;
        }

        public bool IsGameModeTypeSniper => GameModeType == GameModeType.Sniper;

        public GameModeType GameModeType
        {
            get { return GetValue(c => c.GameModeType); }
            // The extra expression names IsGameModeTypeSniper, which depends on this value,
            // alongside the changed property.
            set { SetValue(c => c.GameModeType, value, x => IsGameModeTypeSniper); }
        }

        public Guid Id { get; set; }

        public int TeamCount
        {
            get { return GetValue(c => c.TeamCount); }
            set { SetValue(c => c.TeamCount, value); }
        }

        public byte TeamNumber
        {
            get { return GetValue(c => c.TeamNumber); }
            set { SetValue(c => c.TeamNumber, value); }
        }

        public GameModeTeamDisplayType DisplayType
        {
            get { return GetValue(c => c.DisplayType); }
            set { SetValue(c => c.DisplayType, value); }
        }

        /// <summary>
        /// Not stored on its own: it is converted to and from ColorBrush, which is the single
        /// backing value.
        /// </summary>
        public TeamColor TeamColor
        {
            get { return ColorBrush.ToTeamColor(); }
            set { ColorBrush = value.ToBrush(); }
        }

        public string Name
        {
            get { return GetValue(c => c.Name); }
            set { SetValue(c => c.Name, value); }
        }

        public Brush ColorBrush
        {
            get { return GetValue(c => c.ColorBrush); }
            // ColorBrush also names TeamColor and Color, since both are computed from the brush.
            set { SetValue(c => c.ColorBrush, value, c => c.TeamColor, c => c.Color); }
        }

        public Color Color => TeamColor.ToColor();

        public ObservableCollection<MatchTeamRoleViewModel> Roles
        {
            get { return GetValue(c => c.Roles); }
            set { SetValue(c => c.Roles, value); }
        }

        /// <summary>
        /// Flattens the devices of all roles into a new list on every read, so callers get a
        /// snapshot; the aggregate properties below each rebuild it as well.
        /// </summary>
        public IEnumerable<MatchHostDeviceViewModel> TeamHostDevices
        {
            get { return Roles.SelectMany(x => x.MatchHostDevices).ToList(); }
        }

        public IEnumerable<MatchHostDeviceViewModel> TeamHostDevicesOrderedByScore
        {
            get { return TeamHostDevices.OrderByDescending(x => x.Score).ToList(); }
        }

        public bool IsLeftSideTeamGroup
        {
            get { return GetValue(c => c.IsLeftSideTeamGroup); }
            set { SetValue(c => c.IsLeftSideTeamGroup, value); }
        }

        public MatchHostDeviceViewModel TopMatchHostDevice
        {
            get { return GetValue(c => c.TopMatchHostDevice); }
            set { SetValue(c => c.TopMatchHostDevice, value); }
        }

        public bool CanEdit
        {
            get { return GetValue(c => c.CanEdit); }
            set { SetValue(c => c.CanEdit, value); }
        }

        /// <summary>
        /// Team totals are the sum over every device of every role, Ignore included; e.g. devices
        /// with 3, 0 and 2 kills give 5.
        /// </summary>
        public int TeamKills => TeamHostDevices.Aggregate(0, (current, x) => current + x.Kills);

        public int TeamTimesKilled => TeamHostDevices.Aggregate(0, (current, x) => current + x.TimesKilled);

        public int TeamTimesHit => TeamHostDevices.Aggregate(0, (current, x) => current + x.TimesHit);

        public int TeamTimesRevived => TeamHostDevices.Aggregate(0, (current, x) => current + x.TimesRevived);

        public int TeamTimesHealed => TeamHostDevices.Aggregate(0, (current, x) => current + x.TimesHealed);
        /// <summary>
        /// Counts devices rather than summing: each device carrying a flag adds exactly 1.
        /// </summary>
        public int TeamCarryingFlags => TeamHostDevices.Aggregate(0, (current, x) => current + (x.IsCarryingFlag ? 1 : 0));
        public int TeamReconCaptures => TeamHostDevices.Aggregate(0, (current, x) => current + x.ShotsHitReconCaptures);

        public bool Winner
        {
            get { return GetValue(c => c.Winner); }
            set { SetValue(c => c.Winner, value); }
        }

        public int TeamScore => TeamHostDevices.Aggregate(0, (current, x) => current + x.Score);

        public ICommand PingCommand
        {
            get { return GetValue(c => c.PingCommand); }
            set { SetValue(c => c.PingCommand, value); }
        }

        public ICommand ShockCommand
        {
            get { return GetValue(c => c.ShockCommand); }
            set { SetValue(c => c.ShockCommand, value); }
        }

        public ICommand KillCommand
        {
            get { return GetValue(c => c.KillCommand); }
            set { SetValue(c => c.KillCommand, value); }
        }

        public ICommand ReviveCommand
        {
            get { return GetValue(c => c.ReviveCommand); }
            set { SetValue(c => c.ReviveCommand, value); }
        }

        public ICommand HitCommand
        {
            get { return GetValue(c => c.HitCommand); }
            set { SetValue(c => c.HitCommand, value); }
        }

        public ICommand HealCommand
        {
            get { return GetValue(c => c.HealCommand); }
            set { SetValue(c => c.HealCommand, value); }
        }

        public bool DisplayFakeHeartRate
        {
            get { return GetValue(c => c.DisplayFakeHeartRate); }
            set { SetValue(c => c.DisplayFakeHeartRate, value); }
        }

        public bool EnableDeathStreak { get; set; }

        public MatchSetupPageViewModelContext Context { get; set; }

        public ICommand DeleteDeviceCommand
        {
            get { return GetValue(c => c.DeleteDeviceCommand); }
            set { SetValue(c => c.DeleteDeviceCommand, value); }
        }

        /// <summary>
        /// True as soon as one device is visible; ForceVisible keeps the team shown with no visible
        /// devices.
        /// </summary>
        public bool IsVisible => TeamHostDevices.Any(d => d.IsVisible) || ForceVisible;

        public bool ForceVisible
        {
            get { return GetValue(c => c.ForceVisible); }
            set { SetValue(c => c.ForceVisible, value); }
        }

        public SystemInformation SystemInformation { get; set; }

        /// <summary>
        /// Plain mean of the devices' sniper ratings; an empty team returns 0 without calling
        /// Average on an empty list.
        /// </summary>
        public double TeamSniperRating
        {
            get
            {
                var devices = TeamHostDevices.ToList();
                if (devices.Count == 0) return 0;
                var sniperRating = devices.Average(x => x.SniperRating);
                return sniperRating;
            }
        }

        public string TeamSniperRatingDisplay
        {
            get
            {
                // Formats with no decimals, so a mean of 72.6 displays as "73".
                var sniperRating = TeamSniperRating.ToString("F0");
                return sniperRating;
            }
        }

        private GameModeCategory GameModeCategory { get; set; }

        /// <summary>
        /// Battle modes show the team name alone; any other category joins the name and the most
        /// common group name with the display resources' generic separator.
        /// </summary>
        public string TeamName
        {
            get
            {
                if (GameModeCategory == GameModeCategory.Battle) return Name;
                var mostCommonGroupName = GetMostCommonGroupName();
                return DisplayResources.GenericSeparator.FormatWith(Name, mostCommonGroupName);
            }
        }

        /// <summary>
        /// Adds up each role's device count without building the flattened list.
        /// </summary>
        public int Count => Roles.Sum(x => x.MatchHostDevices.Count);

        public bool HasAnyMatchHostDevices => Roles.Any(x => x.MatchHostDevices.Any());

        public bool AnyHasBonusScore => TeamHostDevices.Any(x => x.HasBonusScore);

        public int CountTeamCapturedTubes => TeamHostDevices.Count(x => x.HasCapturedTube);

        public bool IsHalloweenTeam
        {
            get { return GetValue(c => c.IsHalloweenTeam); }
            set { SetValue(c => c.IsHalloweenTeam, value); }
        }

        public bool IsDisplayTypePlayers => DisplayType == GameModeTeamDisplayType.Players;

        /// <summary>
        /// Leaves out devices marked Ignore; the Where is lazy but runs over the list snapshot
        /// taken when TeamHostDevices was read.
        /// </summary>
        public IEnumerable<Common.Interfaces.IMatchHostDevice> GetMatchHostDevices()
        {
            var teamHostDevices = TeamHostDevices.Where(x => !x.Ignore);
            return teamHostDevices;
        }

        public MatchTeam ToMatchTeam()
        {
            // An editable or Halloween team is saved with no GameModeTeamId; otherwise the saved
            // team points back to the game-mode team through Id.
            var matchTeam = new MatchTeam
            {
                Name = Name,
                Color = TeamColor,
                DisplayType = DisplayType,
                GameModeTeamId = CanEdit || IsHalloweenTeam ? null : (Guid?)Id,
                Winner = Winner,
                MatchTeamRoles = new List<MatchTeamRole>(),
            };

            matchTeam.MatchTeamRoles.AddRange(Roles
                .Select(x => x.ToMatchTeamRole())
                .ToList());

            return matchTeam;
        }

        /// <summary>
        /// OrderByDescending is stable, so on a score tie the device listed first across roles
        /// wins; with no devices the result is null.
        /// </summary>
        public void AssignMvp()
        {
            TopMatchHostDevice = TeamHostDevicesOrderedByScore
                .FirstOrDefault();
        }

        /// <summary>
        /// Sorts nothing itself: raising the notification makes bound views read
        /// TeamHostDevicesOrderedByScore again, which re-sorts by current score.
        /// </summary>
        public void SortPlayers()
        {
            OnPropertyChanged(c => c.TeamHostDevicesOrderedByScore);
        }

        /// <summary>
        /// The team commands below forward one action to each device of every role, in role order.
        /// </summary>
        protected void PingTeam()
        {
            foreach (var device in TeamHostDevices) device.Ping();
        }

        protected void ShockTeam()
        {
            foreach (var device in TeamHostDevices) device.Shock();
        }

        protected void KillTeam()
        {
            // Kill is passed null for every device of the team.
            foreach (var device in TeamHostDevices) device.Kill(null);
        }

        protected void ReviveTeam()
        {
            foreach (var device in TeamHostDevices) device.Revive();
        }

        protected void HitTeam()
        {
            foreach (var device in TeamHostDevices) device.Hit();
        }

        protected void HealTeam()
        {
            foreach (var device in TeamHostDevices) device.Heal();
        }

        /// <summary>
        /// Relays a role's statistic change to the matching team total, since the team totals are
        /// computed and would not otherwise announce a change. Role names are compared against the
        /// strings produced by GetPropertyName, so each role property needs its own branch here.
        /// </summary>
        private void DeviceOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (propertyChangedEventArgs.PropertyName == GetPropertyName<MatchTeamRoleViewModel>(x => x.RoleKills))
            {
                OnPropertyChanged(c => c.TeamKills);
            }

            if (propertyChangedEventArgs.PropertyName == GetPropertyName<MatchTeamRoleViewModel>(x => x.RoleTimesKilled))
            {
                OnPropertyChanged(c => c.TeamTimesKilled);
            }

            if (propertyChangedEventArgs.PropertyName == GetPropertyName<MatchTeamRoleViewModel>(x => x.RoleTimesHit))
            {
                OnPropertyChanged(c => c.TeamTimesHit);
            }

            if (propertyChangedEventArgs.PropertyName == GetPropertyName<MatchTeamRoleViewModel>(x => x.RoleTimesRevived))
            {
                OnPropertyChanged(c => c.HasAnyMatchHostDevices);
                OnPropertyChanged(c => c.TeamHostDevices);
            }

            if (propertyChangedEventArgs.PropertyName == GetPropertyName<MatchTeamRoleViewModel>(x => x.RoleTimesHealed))
            {
                OnPropertyChanged(c => c.TeamTimesHealed);
            }

            if (propertyChangedEventArgs.PropertyName == GetPropertyName<MatchTeamRoleViewModel>(x => x.RoleSniperRatingDisplay))
            {
                OnPropertyChanged(x => x.TeamSniperRatingDisplay);
            }

            if (propertyChangedEventArgs.PropertyName == GetPropertyName<MatchTeamRoleViewModel>(x => x.RoleCarryingFlags))
            {
                OnPropertyChanged(x => x.TeamCarryingFlags);
            }

            if (propertyChangedEventArgs.PropertyName == GetPropertyName<MatchTeamRoleViewModel>(x => x.RoleReconCaptures))
            {
                OnPropertyChanged(x => x.TeamReconCaptures);
            }

            // A change in a role's device list affects the ordered list, the any-device flag and
            // the flattened list together.
            if (propertyChangedEventArgs.PropertyName == GetPropertyName<MatchTeamRoleViewModel>(x => x.MatchHostDevices))
            {
                OnPropertyChanged(c => c.TeamHostDevicesOrderedByScore);
                OnPropertyChanged(c => c.HasAnyMatchHostDevices);
                OnPropertyChanged(c => c.TeamHostDevices);
            }

            if (propertyChangedEventArgs.PropertyName == GetPropertyName<MatchTeamRoleViewModel>(x => x.AnyHasBonusScore))
            {
                OnPropertyChanged(x => x.AnyHasBonusScore);
            }
        }

        /// <summary>
        /// Returns the group name held by the most devices, skipping null names; ties go to the
        /// name that sorts first by the default string comparison. E.g. names A, B, B, A, null
        /// count A=2, B=2, and "A" is returned.
        /// </summary>
        public string GetMostCommonGroupName()
        {
            // Both shortcuts run before counting: no devices falls back to the team name, and a
            // single device returns its own group name directly.
            if (!TeamHostDevices.Any()) return Name;
            if (TeamHostDevices.Count() == 1) return TeamHostDevices.First().GroupName;

            var maxCount = 0;

            var groupsWithCount = new Dictionary<string, int>();

            foreach (var groupName in TeamHostDevices.Select(x => x.GroupName))
            {
                if (groupName == null)
                    continue;
                if (!groupsWithCount.ContainsKey(groupName))
                    groupsWithCount.Add(groupName, 0);
                var count = ++groupsWithCount[groupName];
                if (maxCount < count)
                    maxCount = count;
            }
            // If every name was null the dictionary is empty, FirstOrDefault yields a pair with a
            // null Key, and the team name is used.
            var mostCommonGroupName = groupsWithCount.Where(x => x.Value == maxCount).OrderBy(x => x.Key).FirstOrDefault().Key ?? Name;
            return mostCommonGroupName;
        }

        protected override void Dispose(bool disposing)
        {
            lock (this)
            {
                // A second Dispose call returns here, so the handler is unsubscribed at most once.
                if (Disposed) return;

                if (disposing)
                {
                    // Unsubscribing only on an explicit Dispose stops the event hub from calling
                    // into a disposed view model.
                    _eventHub.Unsubscribe<SystemInformationChangedEventArgs>(OnSystemInformationChanged);
                }

                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Ignores null and roles already held (Contains uses the role's Equals), so a role is
        /// never subscribed twice.
        /// </summary>
        public void Add(MatchTeamRoleViewModel matchTeamRoleViewModel)
        {
            if (matchTeamRoleViewModel == null) return;
            if (Roles.Contains(matchTeamRoleViewModel))
            {
                return;
            }

            matchTeamRoleViewModel.PropertyChanged += DeviceOnPropertyChanged;
            Roles.Add(matchTeamRoleViewModel);
        }

        public bool Remove(MatchHostDeviceViewModel matchHostDeviceViewModel)
        {
            // Any stops at the first role that reports a removal, so at most one role loses the
            // device.
            var removed = Roles.Any(x => x.Remove(matchHostDeviceViewModel));
            if (removed)
            {
                OnPropertyChanged(c => c.HasAnyMatchHostDevices);
                OnPropertyChanged(x => x.TeamHostDevices);
            }
            return removed;
        }

        /// <summary>
        /// New devices always go into the first role; Roles must hold at least one role, since
        /// First throws on an empty sequence.
        /// </summary>
        public void Add(MatchHostDeviceViewModel matchTeamRoleViewModel)
        {
            Roles.First().AddMatchHostDevice(matchTeamRoleViewModel);
            OnPropertyChanged(c => c.HasAnyMatchHostDevices);
            OnPropertyChanged(x => x.TeamHostDevices);
        }

        /// <summary>
        /// Empties every role's devices but keeps the roles and their subscriptions.
        /// </summary>
        public void Clear()
        {
            Roles.ForEach(x => x.Clear());
            OnPropertyChanged(c => c.HasAnyMatchHostDevices);
            OnPropertyChanged(x => x.TeamHostDevices);
        }

        public void AddRange(IEnumerable<MatchHostDeviceViewModel> matchHostDeviceViewModels)
        {
            // Calls Add once per device, so each device raises its own pair of notifications.
            matchHostDeviceViewModels.ForEach(Add);
        }

        public bool Contains(MatchHostDeviceViewModel matchHostDeviceViewModel)
        {
            return Roles.Any(x => x.Contains(matchHostDeviceViewModel));
        }

        /// <summary>
        /// Identity is the Id alone, so two instances built from the same game-mode team compare
        /// equal; GetHashCode uses the same Id to stay consistent.
        /// </summary>
        protected bool Equals(MatchTeamViewModel other)
        {
            return Id.Equals(other.Id);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // An exact type match is required, so a derived view model never equals a
            // MatchTeamViewModel with the same Id.
            if (obj.GetType() != GetType()) return false;
            return Equals((MatchTeamViewModel)obj);
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        /// <summary>
        /// The interface views cast each role and device without copying them.
        /// </summary>
        IEnumerable<Common.Interfaces.IMatchTeamRole> TalroDor.Common.Interfaces.IMatchTeam.Roles => Roles.Select(x => (IMatchTeamRole)x);

        IEnumerable<Common.Interfaces.IMatchHostDevice> TalroDor.Common.Interfaces.IMatchTeam.HostDevices => TeamHostDevices.Select(x => (IMatchHostDevice)x);
    }
}
