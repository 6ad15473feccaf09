/*
 * Wraps an IGameMode in a bindable view model for editing a game mode: its settings, its teams
 * with their roles and devices, and its nested rules. The constructor copies the source values,
 * loads teams sorted by slot capacity, and for the Halloween configuration appends a hidden
 * monster team to non-custom modes. The shared list of winning modes is trimmed for custom and
 * high-volume categories, and each entry's enabled flag follows the license, refreshed on a login
 * event. Callers run UpdateTeamIdsWeaponDamageAndHealth after changing teams, and Dispose drops
 * the event subscription and disposes every team.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using TalroDor.Common.Services;
using TalroDor.Windows.ViewModels.EventArguments;
using TalroDor.Windows.ViewModels.Extensions;
using TalroDor.Windows.ViewModels.Enums;
using TalroDor.Common.Enums;
using TalroDor.Windows.ViewModels.Interfaces;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using TalroDor.Common.Extensions;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Extensions;
using PelbeNo.Windows.ViewModels;
using GameModeConfiguration = TalroDor.Common.Enums.GameModeConfiguration;
using TalroDor.Data.Services;
using TalroDor.Common.EventArguments;
using TalroDor.Common.Helpers;
using TalroDor.Common.Interfaces;
using TalroDor.Data;

namespace TalroDor.Windows.ViewModels
{
    public class GameModeViewModel : BaseViewModel<GameModeViewModel>, IGameMode
    {
        #region Data Members

        /// <summary>
        /// Winning modes offered when IsCustomOrHighVolume holds; the constructor removes every
        /// other mode from AvailableWinModes.
        /// </summary>
        private static readonly List<WinningMode> CustomWinningModes = new List<WinningMode>
            {
                WinningMode.Manual, WinningMode.LastManStanding, WinningMode.TimeAndScore,
                WinningMode.TeamDeathMatch, WinningMode.HotZone, WinningMode.SuddenDeath,
                WinningMode.Zombie, WinningMode.Domination
            };

        private readonly IEventHub _eventHub;
        private readonly ILicenseProvider _licenseProvider;

        #endregion

        #region Constructors

        /// <summary>
        /// Resolves the license provider, event hub and system information service from Container
        /// and passes them to the main constructor.
        /// </summary>
        public GameModeViewModel(IGameMode gameMode)
            : this(gameMode, Container.GetObject<ILicenseProvider>(), Container.GetObject<IEventHub>(), Container.GetObject<ISystemInformationService>())
        {
        }

        public GameModeViewModel(IGameMode gameMode, ILicenseProvider licenseProvider, IEventHub eventHub, ISystemInformationService systemInformationService)
        {
            _eventHub = eventHub;
            _licenseProvider = licenseProvider;

            // Each instance subscribes here and unsubscribes in Dispose, so the hub stops holding
            // this view model once it is disposed.
            _eventHub.Subscribe<LoginSuccessfulLicenseUpdated>(OnLoginSuccessfulLicenseUpdated);

            Teams = new ObservableCollection<TeamViewModel>();
            // Adding and deleting teams is allowed only for the Custom and DraveZoCustom
            // categories, not for HighVolume.
            AddTeamCommand = new RelayCommand(x => AddTeam(), x => Category == GameModeCategory.Custom || Category == GameModeCategory.DraveZoCustom);
            DeleteTeamCommand = new RelayCommand(x => DeleteTeam((TeamViewModel)x), x => Category == GameModeCategory.Custom || Category == GameModeCategory.DraveZoCustom);
            // AvailableWinModes is static, so each construction replaces the collection read by
            // every instance with a fresh, display-sorted list.
            AvailableWinModes = new ObservableCollection<EnumDisplay<WinningMode>>(EnumDisplay<WinningMode>.ToList().OrderBy(x => x.Display));

            Id = gameMode.Id;
            Name = gameMode.Name;
            CanEdit = gameMode.CanEdit;
            FriendlyFire = gameMode.FriendlyFire;
            MatchDuration = gameMode.MatchDuration;
            MatchCountDown = gameMode.MatchCountDown;
            WinningMode = gameMode.WinningMode;
            Type = gameMode.Type;
            Category = gameMode.Category;
            ShowTeamName = gameMode.ShowTeamName;
            Description = gameMode.Description;
            // Only a concrete GameMode carries rules; any other IGameMode gets an empty rule set.
            var rules = (gameMode as GameMode)?.GameModeRules ?? new GameModeRule[0];
            // Top-level rules are ordered by OrderIndex, and each gets the full list so it can
            // find its own children. Select is deferred, so each enumeration of Rules builds new
            // rule view models.
            Rules = rules.Where(x => !x.ParentGameModeRuleId.HasValue).OrderBy(x => x.OrderIndex).Select(x => new GameModeRuleViewModel(x, rules));

            // The category filter runs only here, so changing Category later does not re-filter
            // the win modes.
            if (IsCustomOrHighVolume)
            {
                var modes = AvailableWinModes
                    .Where(x => !CustomWinningModes.Contains(x.Value))
                    .ToArray();
                AvailableWinModes.RemoveRange(modes);

                // Under these categories the Manual mode is shown with the time-limit label.
                AvailableWinModes
                    .First(m => m.Value == WinningMode.Manual)
                    .Display = DisplayResources.TimeLimit;
            }

            byte teamNumber = 1;
            // Numbers are assigned in source order while the sort is built, so after sorting
            // (unlimited slots first, then more devices) they need not run 1, 2, 3; UpdateTeamIds
            // renumbers by position.
            Teams.AddRange(gameMode.GameModeTeams.Select(x => new TeamViewModel(teamNumber++, this, x)).OrderByDescending(x => x.HasUnlimitedDeviceSlots).ThenByDescending(x => x.MaximumDevices));

            if (!IsCustomOrHighVolume && systemInformationService.GetSystemInformation().GameModeConfiguration == GameModeConfiguration.Halloween)
            {
                // The monster team takes the next number after the loaded teams, e.g. 4 after
                // three source teams.
                var monsterTeam = new TeamViewModel(teamNumber++, this, DisplayResources.Monsters, TeamColor.Purple)
                                      {
                                          DisplayType = GameModeTeamDisplayType.Hidden
                                      };
                // Weak, normal and strong monsters get health 2, 4 and 6 and respawn durations 10,
                // 8 and 5.
                monsterTeam.AddRole(GetMonsterRole(monsterTeam, DisplayResources.Weak, 2, 10));
                monsterTeam.AddRole(GetMonsterRole(monsterTeam, DisplayResources.Normal, 4, 8));
                monsterTeam.AddRole(GetMonsterRole(monsterTeam, DisplayResources.Strong, 6, 5));
                Teams.Add(monsterTeam);
            }

            // Runs last so it covers the collection that was just rebuilt and filtered.
            UpdateAvailableWinModesEnabled();
        }

        #endregion

        #region Properties

        public Guid Id
        {
            get { return GetValue(c => c.Id); }
            set { SetValue(c => c.Id, value); }
        }

        public string Name
        {
            get { return GetValue(c => c.Name); }
            set { SetValue(c => c.Name, value); }
        }

        public bool CanEdit
        {
            get { return GetValue(c => c.CanEdit); }
            set { SetValue(c => c.CanEdit, value); }
        }

        public bool FriendlyFire
        {
            // LastManStanding always reports friendly fire as on, whatever value was stored.
            get { return WinningMode == WinningMode.LastManStanding || GetValue(c => c.FriendlyFire); }
            // FriendlyFireDisplay is notified too, because its text derives from this value.
            set { SetValue(c => c.FriendlyFire, value, c => c.FriendlyFireDisplay); }
        }

        public string FriendlyFireDisplay
        {
            get { return FriendlyFire ? DisplayResources.Yes : DisplayResources.No; }
        }

        public int MatchDuration
        {
            get { return GetValue(c => c.MatchDuration); }
            set { SetValue(c => c.MatchDuration, value); }
        }

        public int MatchDurationInflated
        {
            // Adds 5% and truncates: 600 gives 630, 601 gives 631 (631.05 cut down).
            get { return (int)(MatchDuration * 1.05); }
        }
        
        public GameModeCategory Category
        {
            get { return GetValue(c => c.Category); }
            set { SetValue(c => c.Category, value, c => c.IsCustomOrHighVolume); }
        }

        public GameModeType Type
        {
            get { return GetValue(c => c.Type); }
            set { SetValue(c => c.Type, value); }
        }

        public int MatchCountDown
        {
            get { return GetValue(c => c.MatchCountDown); }
            set { SetValue(c => c.MatchCountDown, value); }
        }

        public static ObservableCollection<EnumDisplay<WinningMode>> AvailableWinModes { get; set; }

        public WinningMode WinningMode
        {
            get { return GetValue(c => c.WinningMode); }
            // ShowFriendlyFire, FriendlyFire and FriendlyFireDisplay all depend on the winning
            // mode, so a mode change notifies each of them.
            set { SetValue(c => c.WinningMode, value, c => c.ShowFriendlyFire, c => c.FriendlyFire, c => c.FriendlyFireDisplay); }
        }

        public bool ShowFriendlyFire
        {
            // Hides the friendly-fire option when LastManStanding forces it on.
            get { return WinningMode != WinningMode.LastManStanding; }
        }
        
        public bool IsCustomOrHighVolume
        {
            get
            {
                return Category == GameModeCategory.Custom || Category == GameModeCategory.DraveZoCustom
                       || Category == GameModeCategory.HighVolume;
            }
        }

        public ObservableCollection<TeamViewModel> Teams
        {
            get { return GetValue(c => c.Teams); }
            set { SetValue(c => c.Teams, value); }
        }

        ICollection<IGameModeTeam> IGameMode.GameModeTeams
        {
            // Builds a new list on each read, so adding to the result does not change Teams.
            get { return Teams.ToList<IGameModeTeam>(); }
        }

        public ICommand AddTeamCommand
        {
            get { return GetValue(c => c.AddTeamCommand); }
            set { SetValue(c => c.AddTeamCommand, value); }
        }

        public ICommand DeleteTeamCommand
        {
            get { return GetValue(c => c.DeleteTeamCommand); }
            set { SetValue(c => c.DeleteTeamCommand, value); }
        }

        public bool ShowTeamName { get; private set; }

        public string Description 
        {
            get { return GetValue(c => Description); }
            set { SetValue(c => c.Description, value); }
        }

        public IEnumerable<GameModeRuleViewModel> Rules { get; private set; }
        
        #endregion

        #region Methods

        private byte GetNextTeamId()
        {
            // Uses one past the highest team number rather than the count, so gaps left by deleted
            // teams are not reused.
            return (Teams == null || Teams.Count == 0)
                       ? (byte)1
                       : (byte)(Teams.Max(x => x.TeamNumber) + 1);
        }

        private void AddTeam()
        {
            var teamColors = Teams.Select(x => x.Color);
            // Picks the first color no team uses; once every color is taken, FirstOrDefault yields
            // the default TeamColor.
            var teamColor = TeamColorUtility.AllColors.FirstOrDefault(x => !teamColors.Contains(x));

            var team = new TeamViewModel(GetNextTeamId(), this, DisplayResources.NewTeam, teamColor);
            team.AddCustomRole();
            Teams.Add(team);
        }

        private void DeleteTeam(TeamViewModel team)
        {
            // Iterates a snapshot so that removals made through RemoveFromRole cannot disturb the
            // enumeration.
            foreach (var hostDevice in team.TeamHostDevices.ToList())
            {
                RemoveHostDeviceFromTeam(hostDevice);
            }

            Teams.Remove(team);
        }

        private void RemoveHostDeviceFromTeam(HostDeviceViewModel hostDevice)
        {
            hostDevice.RemoveFromRole();
        }

        public void UpdateWeaponDamage()
        {
            // Each team recomputes damage from the effective FriendlyFire, which is on under
            // LastManStanding.
            Teams.ForEach(x => x.UpdateDamage(FriendlyFire));
        }

        public void UpdateHealth()
        {
            if (Type == GameModeType.Borg)
            {
                // Only Borg modes are handled; First throws unless some team has a device whose
                // role is Infected.
                var borgTeam = Teams.First(t => t.TeamHostDevices.Any(d => d.Role.RoleType == RoleType.Infected));
                var borgRole = borgTeam.Roles.First(r => r.RoleType == RoleType.Infected);
                // Health scales with team size: the device count times BorgHealthPerPlayer.
                borgRole.UpdateHealth(borgTeam.TeamHostDevices.Count * DamageUtility.BorgHealthPerPlayer);
            }
        }

        public void UpdateTeamIds()
        {
            byte newTeamId = 1;
            foreach (var team in Teams)
            {
                // Renumbers teams 1, 2, 3… in their current collection order.
                team.TeamNumber = newTeamId++;
            }
        }

        public void RemoveEmptyRoles()
        {
            foreach (var team in Teams)
            {
                team.RemoveEmptyRoles();
            }
        }

        public int GetMatchDurationMilliseconds()
        {
            // Treats MatchDuration as seconds: 300 gives 300000.
            return MatchDuration * 1000;
        }

        public int GetMatchDurationInflatedMilliseconds()
        {
            return MatchDurationInflated * 1000;
        }

        private void OnLoginSuccessfulLicenseUpdated(LoginSuccessfulLicenseUpdated obj)
        {
            UpdateAvailableWinModesEnabled();
        }

        private void UpdateAvailableWinModesEnabled()
        {
            foreach (var mode in AvailableWinModes)
            {
                // Each mode's enabled flag comes from the license feature mapped from that winning
                // mode.
                mode.IsEnabled = _licenseProvider.IsFeatureEnabled(mode.Value.ToFeatureComponent());
            }
        }

        public void UpdateTeamIdsWeaponDamageAndHealth()
        {
            // Teams are renumbered first, then damage is set from the friendly-fire setting, then
            // Borg health from the current team membership.
            UpdateTeamIds();
            UpdateWeaponDamage();
            UpdateHealth();
        }

        #endregion

        #region Static Methods

        private static TeamRoleViewModel GetMonsterRole(TeamViewModel monsterTeam, string title, short health, short autoRespawnDuration)
        {
            // Monster roles have an empty Id, use the Zombie player mode and the Monster role
            // type, start with no ammo, do not auto-fill and are closed to ranked players.
            var monsterRole = new TeamRoleViewModel(monsterTeam, title)
                                  {
                                      Id = Guid.Empty,
                                      HostDeviceTypes = HostDeviceTypes.Vest | HostDeviceTypes.PredatorGun | HostDeviceTypes.Headband,
                                      MinimumDevices = 0,
                                      MaximumDevices = 1000,
                                      AutoFill = false,
                                      AutoRespawnDuration = autoRespawnDuration,
                                      MaximumRespawns = -1,
                                      Ammo = 0,
                                      Health = health,
                                      PlayerMode = HostDevicePlayerMode.Zombie,
                                      AcceptsRankedPlayers = false,
                                      RoleType = RoleType.Monster
                                     };

            return monsterRole;
        }
        
        #endregion

        #region Overrides

        protected override void Dispose(bool disposing)
        {
            // The lock and the Disposed check stop a second call from unsubscribing or disposing
            // the teams again.
            lock (this)
            {
                if (Disposed)
                {
                    return;
                }

                if (disposing)
                {
                    // Event Hub
                    _eventHub.Unsubscribe<LoginSuccessfulLicenseUpdated>(OnLoginSuccessfulLicenseUpdated);

                    if (Teams.Any())
                    {
                        foreach (var team in Teams)
                        {
                            team.Dispose();
                        }
                    }
                    
                }

                // The base class is called on every first disposal, including when disposing is
                // false.
                base.Dispose(disposing);
            }

        }

        #endregion

    }
}
