/*
 * Wraps a stored game mode as a bindable view model for match setup: it holds teams with their
 * roles, a pool of unassigned host device groups, and match settings, and converts back to Match
 * and GameMode records. The public constructor reads the GameMode, uses the Match if one is given,
 * then moves the match's devices out of cloned groups into team roles. Team and group
 * PropertyChanged events feed OnSelectionChanged, which raises this model's own notifications.
 * Most changes to Teams happen under _teamLock, while work on the unassigned groups goes through
 * UiThread.Invoke and the collection's OnUi helpers.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Windows.Collections;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Extensions;
using PelbeNo.Windows.Utility;
using PelbeNo.Windows.ViewModels;
using GameMode = TalroDor.Data.GameMode;
using Match = TalroDor.Data.Match;
using Container = PelbeNo.Common.Container;
using LanguagesResources = PelbeNo.Common.Languages.DynamicResourceManager;
using DisplayResources = PelbeNo.Common.Languages.DisplayResources;
using MatchTeam = TalroDor.Data.MatchTeam;
using MatchTeamRole = TalroDor.Data.MatchTeamRole;
using ILicenseProvider = TalroDor.Common.Services.ILicenseProvider;
using System.Collections.ObjectModel;
using System.Threading;
using TalroDor.Mobile.Common;
using TalroDor.Common.Enums;
using TalroDor.Common.Extensions;
using TalroDor.Common.Helpers;

namespace TalroDor.Desktop.ViewModels
{
    public class GameModeViewModel : BaseViewModel<GameModeViewModel>, IEquatable<GameModeViewModel>
    {
        /// <summary>
        /// Set for the duration of Update so that OnSelectionChanged ignores the team events that
        /// the rebuild raises, and so that a nested Update call returns at once.
        /// </summary>
        private bool _isUpdating = false;

        /// <summary>
        /// Next number given to a newly built team. It starts at 1 in the constructor and
        /// OnAddTeam, while Update resets it so renumbering begins at 0.
        /// </summary>
        private byte _teamNumber = 1;

        /// <summary>
        /// Guards enumeration and mutation of Teams. _cloneLock serialises Clone, and _updateLock
        /// wraps only the renumbering loop in Update.
        /// </summary>
        private readonly object _teamLock = new object();
        private readonly object _cloneLock = new object();
        private readonly object _updateLock = new object();

        /// <summary>
        /// Resolved once from the container when the type initialises, and shared by every instance
        /// for feature checks and the facility id written into matches.
        /// </summary>
        private static readonly ILicenseProvider LicenseProvider = Container.GetObject<ILicenseProvider>();

        /// <summary>
        /// Stops a second ReloadUnassignedHostDeviceGroups from starting while a background re-add
        /// is still running. It is cleared only when that worker finishes.
        /// </summary>
        private bool _isRemakingUnassignedHostDeviceGroups;

        /// <summary>
        /// Game mode types that keep their own teams. The constructor skips SetupHalloweenMode for
        /// these, so no Monsters team is added to them.
        /// </summary>
        private List<GameModeType> _noChangeHalloweenGameModeTypes = new List<GameModeType>
        {
            GameModeType.HalloweenGame,
        };



        public GameModeViewModel(
            GameMode gameMode,
            GameModeCategory gameModeCategory,
            GameModeConfiguration gameModeConfiguration,
            IEnumerable<HostDeviceGroupViewModel> availableHostDeviceGroups,
            Func<MatchSetupViewModel> getActiveMatchSetupViewModel = null,
            Match match = null)
            :this()
        {
            // A resource lookup that returns null or empty falls back to the raw stored text, so
            // an untranslated key still shows as its key.
            var name = LanguagesResources.GetString(gameMode.Name);
            var description = LanguagesResources.GetString(gameMode.Description);
            
            Name = !string.IsNullOrEmpty(name) ? name : gameMode.Name;
            Description = !string.IsNullOrEmpty(description) ? description : gameMode.Description;
            Id = gameMode.Id;
            GameModeType = gameMode.Type;
            WinningMode = gameMode.WinningMode;
            Category = gameModeCategory;
            CanEdit = gameMode.CanEdit;
            ShowTeamName = gameMode.ShowTeamName;
            SelectedShowId = gameMode.DefaultShowId ?? Guid.Empty;
            // ToList forces the lazily built rule sequence to run once here, rather than each time
            // the collection is read.
            Rules = new ObservableCollection<GameModeRuleViewModel>(GetGameModeRuleViewModel(gameMode).ToList());

            // Settings saved on an existing match win over the game mode defaults. Only the
            // default path forces friendly fire on for ZombieInfectionSurvival.
            if (match != null)
            {
                Duration = TimeSpan.FromSeconds(match.Duration);
                Countdown = TimeSpan.FromSeconds(match.Countdown);
                FriendlyFire = match.FriendlyFire;
            }
            else
            {
                Duration = TimeSpan.FromSeconds(gameMode.MatchDuration);
                Countdown = TimeSpan.FromSeconds(gameMode.MatchCountDown);
                FriendlyFire = gameMode.FriendlyFire || WinningMode == WinningMode.ZombieInfectionSurvival;
            }

            Teams = new ObservableCollection<GameModeTeamViewModel>();
            // Stock modes, and new setups, build their teams from the game mode definition. A
            // custom (editable) match instead rebuilds its teams from its own MatchTeams in
            // AssignCustomMissionAssignments. Teams are numbered 1, 2, 3… in name order.
            if(match == null || !match.GameMode.CanEdit)
            {
                foreach (var gameModeTeam in gameMode.GameModeTeams.OrderBy(x => x.Name))
                {
                    var team = new GameModeTeamViewModel.Builder(_teamNumber++, gameModeCategory)
                        .SetGameModeTeam(gameModeTeam)
                        .SetActiveMatchSetupViewModel(getActiveMatchSetupViewModel)
                        .Build();

                    Teams.Add(team);
                }
            }

            // Mapping removes each assigned device from its group, so the mapping is given the
            // results of Clone() rather than the caller's groups.
            MapMissionAssignments(match, availableHostDeviceGroups.Select(x => x.Clone()).ToList());

            IsFeatureEnabled = LicenseProvider.IsFeatureEnabled(gameMode.Type.ToFeatureComponent());

            // For the Other type, a winning mode in SpecialCustomWinningModes replaces the
            // type-based license result with the "MatchModeFeature" check.
            if (gameMode.Type == GameModeType.Other)
            {
                if (WinningModeFeatureComponentExtension.SpecialCustomWinningModes.Contains(gameMode.WinningMode))
                {
                    IsFeatureEnabled = LicenseProvider.IsFeatureEnabled("MatchModeFeature");
                }
            }

            if(!_noChangeHalloweenGameModeTypes.Contains(GameModeType))
                SetupHalloweenMode(gameModeConfiguration, gameModeCategory);
        }

        /// <summary>
        /// Used by the public constructor through :this() and by Clone. It wires the four commands
        /// and starts with an empty Rules list. The Solo category is only a default that callers
        /// overwrite.
        /// </summary>
        private GameModeViewModel()
        {
            Category = GameModeCategory.Solo;
            Rules = new ObservableCollection<GameModeRuleViewModel>();
            DeleteTeamCommand = new RelayCommand<GameModeTeamViewModel>(OnDeleteTeam, CanDeleteTeam);
            AddTeamCommand = new RelayCommand(OnAddTeam, CanAddTeam);
            ToggleFriendlyFireCommand = new RelayCommand(ToggleFriendlyFire, CanToggleFriendlyFire);
            DeleteRoleCommand = new RelayCommand<GameModeTeamRoleViewModel>(DeleteRole, CanDeleteRole);
        }

        /// <summary>
        /// A role belongs to the first team whose Contains accepts it. With no owning team the
        /// command stays disabled.
        /// </summary>
        private bool CanDeleteRole(GameModeTeamRoleViewModel obj)
        {
            var parentTeam = Teams.FirstOrDefault(x => x.Contains(obj));
            return parentTeam?.CanDeleteRole(obj) ?? false;
        }

        /// <summary>
        /// Does nothing when no team owns the role.
        /// </summary>
        private void DeleteRole(GameModeTeamRoleViewModel obj)
        {
            var parentTeam = Teams.FirstOrDefault(x => x.Contains(obj));
            parentTeam?.DeleteRole(obj);
        }

        public ICommand AddTeamCommand
        {
            get => GetValue(c => c.AddTeamCommand);
            set => SetValue(c => c.AddTeamCommand, value);
        }

        public ICommand DeleteTeamCommand
        {
            get => GetValue(c => c.DeleteTeamCommand);
            set => SetValue(c => c.DeleteTeamCommand, value);
        }

        public Guid Id
        {
            get => GetValue(c => c.Id);
            set => SetValue(c => c.Id, value);
        }
        public GameModeType GameModeType
        {
            get => GetValue(c => c.GameModeType);
            set => SetValue(c => c.GameModeType, value);
        }

        public bool IsSelected
        {
            get => GetValue(c => c.IsSelected);
            set => SetValue(c => c.IsSelected, value);
        }

        public bool CanEdit
        {
            get => GetValue(c => c.CanEdit);
            set => SetValue(c => c.CanEdit, value);
        }

        public string Name
        {
            get => GetValue(c => c.Name);
            set => SetValue(c => c.Name, value);
        }

        public string Description
        {
            get => GetValue(c => c.Description);
            set => SetValue(c => c.Description, value);
        }

        public Guid? SelectedShowId
        {
            get => GetValue(c => c.SelectedShowId);
            set => SetValue(c => c.SelectedShowId, value);
        }

        public MatchSetupViewModel ActiveMatchSetupViewModel { get; set; }

        public ObservableCollection<GameModeRuleViewModel> Rules
        {
            get => GetValue(c => c.Rules);
            set => SetValue(c => c.Rules, value);
        }

        public ObservableCollection<GameModeTeamViewModel> Teams
        {
            get => GetValue(c => c.Teams);
            set => SetValue(c => c.Teams, value);
        }

        public ConcurrentObservableCollection<HostDeviceGroupViewModel> UnassignedHostDeviceGroups
        {
            get => GetValue(c => c.UnassignedHostDeviceGroups);
            set => SetValue(c => c.UnassignedHostDeviceGroups, value);
        }

        public bool IsHovered
        {
            get { return GetValue(c => c.IsHovered); }
            set => SetValue(c => c.IsHovered, value);
        }

        public TimeSpan Duration
        {
            get => GetValue(c => c.Duration);
            set => SetValue(c => c.Duration, value);
        }

        public TimeSpan Countdown
        {
            get => GetValue(c => c.Countdown);
            set => SetValue(c => c.Countdown, value);
        }

        public bool FriendlyFire
        {
            get => GetValue(c => c.FriendlyFire);
            set => SetValue(c => c.FriendlyFire, value);
        }

        public WinningMode WinningMode
        {
            get => GetValue(c => c.WinningMode);
            set => SetValue(c => c.WinningMode, value);
        }

        public GameModeCategory Category
        {
            get => GetValue(c => c.Category);
            set => SetValue(c => c.Category, value);
        }

        public bool HasDeviceError
        {
            get => GetValue(c => c.HasDeviceError);
            set => SetValue(c => c.HasDeviceError, value);
        }

        public bool IsFeatureEnabled
        {
            get => GetValue(c => c.IsFeatureEnabled);
            set => SetValue(c => c.IsFeatureEnabled, value);
        }

        public bool HasSelectionsChanged { get; set; }

        public bool HasDeviceStatusUpdate { get; set; }

        /// <summary>
        /// True once any device that sits in a standard or special player role is selected, which
        /// is when the drop area for unassigning devices is shown.
        /// </summary>
        public bool ShowUnassignedDevicesDropBox => AssignedHostDeviceViewModelsFromStandardOrSpecialPlayerRoles.Any(x => x.IsSelected);

        public IEnumerable<HostDeviceViewModel> UnassignedHostDevices => UnassignedHostDeviceGroups.SelectMany(x => x.HostDevices);

        public bool IsDirty
        {
            get => GetValue(c => c.IsDirty);
            set => SetValue(c => c.IsDirty, value);
        }

        /// <summary>
        /// A role counts only if its device type flags include the device and it demands at least
        /// one (MinimumDevices &gt; 0). A role that merely allows the type does not count.
        /// </summary>
        public bool RequiresDominationTube => AllGameModeTeamRoles != null && AllGameModeTeamRoles.Any(x => x.HostDeviceTypes.HasFlag(HostDeviceTypes.DominationTube) && x.MinimumDevices > 0);

        public bool RequiresBell => AllGameModeTeamRoles != null && AllGameModeTeamRoles.Any(x => x.HostDeviceTypes.HasFlag(HostDeviceTypes.Bell) && x.MinimumDevices > 0);

        /// <summary>
        /// Either SpeedTrap or BattingCage satisfies the target requirement.
        /// </summary>
        public bool RequiresTarget => AllGameModeTeamRoles != null && AllGameModeTeamRoles.Any(x => (x.HostDeviceTypes.HasFlag(HostDeviceTypes.SpeedTrap) || x.HostDeviceTypes.HasFlag(HostDeviceTypes.BattingCage)) && x.MinimumDevices > 0);

        private bool ShowTeamName { get; set; }

        /// <summary>
        /// Lazily re-enumerates Teams on every read. Like the other derived device sequences here,
        /// it reflects the current assignments rather than a snapshot.
        /// </summary>
        public IEnumerable<HostDeviceViewModel> AssignedHostDeviceViewModelsFromStandardOrSpecialPlayerRoles => Teams.SelectMany(x => x.AllHostDevicesFromStandardOrSpecialPlayerRoles);

        public IEnumerable<HostDeviceViewModel> AllUnassignedAndAssignedHostDevices => UnassignedHostDevices.Concat(Teams.SelectMany(x => x.AllHostDevices));

        public IEnumerable<HostDeviceViewModel> AllSelectedUnassignedAndAssignedHostDevices => AllUnassignedAndAssignedHostDevices.Where(x => x.IsSelected);

        public IEnumerable<HostDeviceViewModel> AllHostDevicesFromStandardOrSpecialPlayerRoles => UnassignedHostDevices.Concat(AssignedHostDeviceViewModelsFromStandardOrSpecialPlayerRoles);

        public IEnumerable<GameModeTeamRoleViewModel> AllGameModeTeamRoles => Teams.SelectMany(x => x.Roles);

        public IEnumerable<HostDeviceViewModel> AllAssignedHostDevices => AllGameModeTeamRoles.SelectMany(x => x.HostDevices);

        public string MissionIconPath => MatchScoreViewModel.GetImageSource(GameModeType, GameModeCategory.Mission.ToMatchType(false));

        /// <summary>
        /// Device groups are potentially moved around multiple times per player card.
        /// To prevent flooding the UI with many ridiculous requests to update quickly, we
        /// add a delay between group updates.
        /// </summary>
        public void ReloadUnassignedHostDeviceGroups()
        {
            // The check-and-set is not atomic across threads; it prevents overlapping reloads
            // started from the UI thread.
            if (_isRemakingUnassignedHostDeviceGroups) return;
            _isRemakingUnassignedHostDeviceGroups = true;

            // The groups are captured before the collection is emptied, so the worker can re-add
            // the same instances one by one.
            var groups = UnassignedHostDeviceGroups.ToList();
            UnassignedHostDeviceGroups.ClearOnUi();

            ThreadPool.QueueUserWorkItem(_ =>
            {
                foreach (var deviceGroup in groups)
                {
                    UiThread.Invoke(() =>
                    {
                        // Each re-add runs on the UI thread and skips a group whose Id is already
                        // present again, for example one added by AddGroup during the reload.
                        if (UnassignedHostDeviceGroups.Any(g => g.Id == deviceGroup.Id)) return;
                        UnassignedHostDeviceGroups.AddOnUi(deviceGroup);
                    });

                    // Pause scales with group size at 6 ms per device: a group of 20 devices waits
                    // 120 ms before the next group is added.
                    Thread.Sleep(deviceGroup.HostDevices.Count * 6);
                }

                _isRemakingUnassignedHostDeviceGroups = false;
            });
        }

        /// <summary>
        /// Top-level rules (no parent id) are ordered by OrderIndex and each gets the child rules
        /// grouped by parent id, with 0 passed as the starting level. The result is lazy until the
        /// caller enumerates it.
        /// </summary>
        private static IEnumerable<GameModeRuleViewModel> GetGameModeRuleViewModel(GameMode gameMode)
        {
            var childRules = gameMode.GameModeRules.Where(x => x.ParentGameModeRuleId.HasValue).OrderBy(z => z.OrderIndex).GroupBy(x => x.ParentGameModeRuleId);
            var rules = gameMode.GameModeRules.Where(x => !x.ParentGameModeRuleId.HasValue).OrderBy(z => z.OrderIndex).Select(g => new GameModeRuleViewModel(g, 0, childRules));
            return rules;
        }

        private void ToggleFriendlyFire(object obj)
        {
            FriendlyFire = !FriendlyFire;
        }

        /// <summary>
        /// Restores a clean state: the caller's groups are cloned, handlers are detached from the
        /// current teams and groups, and then, on the UI thread, the unassigned pool is replaced,
        /// handlers are reattached and every team drops its device assignments.
        /// </summary>
        public void ResetAndCloneAssignments(IEnumerable<HostDeviceGroupViewModel> availableHostDeviceGroups)
        {
            var clonedList = availableHostDeviceGroups.Select(x => x.Clone()).ToList();
            // Detaching before the pool is replaced is what removes OnSelectionChanged from the
            // old group instances. AssignPropertyChanged later only sees the new clones.
            UnassignPropertyChanged();

            UiThread.Invoke(() =>
            {
                UnassignedHostDeviceGroups.ClearAndAddRangeOnUi(clonedList);
                AssignPropertyChanged();

                lock (_teamLock)
                {
                    foreach (var team in Teams)
                    {
                        team.ResetAssignments();
                    }
                }

                OnPropertyChanged(c => c.UnassignedHostDeviceGroups);
                OnPropertyChanged(c => c.ShowUnassignedDevicesDropBox);
            });
        }

        /// <summary>
        /// Pushes the current global selection to every role and every unassigned group so each can
        /// refresh its display. The drop box flag is then raised because it depends on selection.
        /// </summary>
        public void UpdateRoleDisplays(HostDeviceViewModel[] allSelectedHostDevices)
        {
            lock (_teamLock)
            {
                foreach (var roleViewModel in Teams.SelectMany(team => team.Roles)) roleViewModel.UpdateDisplay(allSelectedHostDevices);
            }

            foreach (var groupViewModel in UnassignedHostDeviceGroups) groupViewModel.UpdateDisplay(allSelectedHostDevices);

            OnPropertyChanged(c => c.ShowUnassignedDevicesDropBox);
        }

        /// <summary>
        /// Detaches first, so repeated calls leave each team and group with a single
        /// OnSelectionChanged subscription instead of stacking handlers.
        /// </summary>
        public void AssignPropertyChanged()
        {
            UnassignPropertyChanged();

            lock (_teamLock)
            {
                foreach (var team in Teams)
                {
                    team.PropertyChanged += OnSelectionChanged;
                    team.AssignPropertyChanged();
                }
           }

            foreach (var deviceGroupViewModel in UnassignedHostDeviceGroups) deviceGroupViewModel.PropertyChanged += OnSelectionChanged;
        }

        /// <summary>
        /// Removing a handler that was never attached has no effect on a standard .NET event, so
        /// this is harmless to call on fresh objects.
        /// </summary>
        public void UnassignPropertyChanged()
        {
            lock (_teamLock)
            {
                foreach (var team in Teams)
                {
                    team.PropertyChanged -= OnSelectionChanged;
                    team.UnassignPropertyChanged();
                }
           }

            foreach (var deviceGroupViewModel in UnassignedHostDeviceGroups) deviceGroupViewModel.PropertyChanged -= OnSelectionChanged;
        }

        /// <summary>
        /// Replaces the unassigned pool, then strips from it every device whose ZigbeeAddress
        /// already belongs to a team's player role, so no device appears both assigned and
        /// unassigned.
        /// </summary>
        public void ClearAndAddHostDeviceGroups(List<HostDeviceGroupViewModel> unassignedHostDeviceGroups)
        {
            UiThread.Invoke(() =>
            {
                UnassignedHostDeviceGroups.ClearAndAddRange(unassignedHostDeviceGroups);
                lock (_teamLock)
                {
                    foreach (var assignedHostDevice in Teams.SelectMany(x => x.AllHostDevicesFromStandardOrSpecialPlayerRoles))
                    {
                        var deviceGroup = UnassignedHostDeviceGroups.FirstOrDefault(x => x.HostDevices.Any(h => h.ZigbeeAddress == assignedHostDevice.ZigbeeAddress));
                        // First cannot fail here because the group was chosen for containing a
                        // device with this address. A device missing from every group leaves
                        // deviceGroup null and is skipped.
                        var device = deviceGroup?.HostDevices.First(x => x.ZigbeeAddress == assignedHostDevice.ZigbeeAddress);
                        deviceGroup?.HostDevices.Remove(device);
                    }
                }

                OnPropertyChanged(c => c.UnassignedHostDeviceGroups);
            });
        }

        /// <summary>
        /// Numbers are made unique first, then weapon damage is recalculated from the friendly fire
        /// setting, then zombie health is recalculated, which only applies to ZombieInfection.
        /// </summary>
        public void UpdateTeamIdsWeaponDamageAndHealth()
        {
            UpdateTeamIds();
            UpdateWeaponDamage();
            UpdateHealth();
        }

        public int GetMatchDurationMilliseconds()
        {
            // The cast applies to TotalSeconds before the multiply, so fractional seconds are
            // dropped: 90.7 s gives 90 * 1000 = 90000 ms.
            return (int)Duration.TotalSeconds * 1000;
        }

        public int GetMatchDurationInflatedMilliseconds()
        {
            return MatchDurationInflated * 1000;
        }

        /// <summary>
        /// Adds 5% and truncates to whole seconds: a 600 s match gives 630, and
        /// GetMatchDurationInflatedMilliseconds turns that into 630000.
        /// </summary>
        public int MatchDurationInflated => (int)(Duration.TotalSeconds * 1.05);

        public ICommand ToggleFriendlyFireCommand
        {
            get => GetValue(c => c.ToggleFriendlyFireCommand);
            set => SetValue(c => c.ToggleFriendlyFireCommand, value);
        }

        public ICommand DeleteRoleCommand
        {
            get => GetValue(c => c.DeleteRoleCommand);
            set => SetValue(c => c.DeleteRoleCommand, value);
        }

        /// <summary>
        /// Friendly fire is locked for ZombieInfectionSurvival, matching the constructor forcing it
        /// on for that mode, and cannot be toggled on non-editable modes.
        /// </summary>
        private bool CanToggleFriendlyFire(object arg)
        {
            return WinningMode != WinningMode.ZombieInfectionSurvival && CanEdit;
        }

        /// <summary>
        /// Builds an unsaved Match from the current settings, with durations truncated to whole
        /// seconds, upload state NotUploaded, and the licensed facility id, then adds one MatchTeam
        /// per team.
        /// </summary>
        public Match ToMatch(
            MatchSetupMode selectedMode,
            GameModeCategory gameModeCategory,
            Guid? facilitySessionId,
            DateTime? sessionDateTime,
            int order,
            Guid matchId,
            bool createNew = false,
            Guid? missionCardId = null,
            Guid? missionCardGroupId = null)
        {
            var match = new Match
            {
                Name = Name,
                Created = DateTime.UtcNow,
                Duration = (long)Duration.TotalSeconds,
                Countdown = (long)Countdown.TotalSeconds,
                FriendlyFire = FriendlyFire,
                WinningMode = WinningMode,
                GameModeId = Id,
                GameModeType = GameModeType,
                MatchType = GetMatchType(selectedMode, gameModeCategory),
                UploadState = MatchUploadedState.NotUploaded,
                Order = order,
                MatchTeams = new List<MatchTeam>(),
                MatchEvents = new List<Data.MatchEvent>(),
                LicensedFacilityId = LicenseProvider.GetCustomer().FacilityId,
                MissionCardId = missionCardId,
                MissionCardGroupId = missionCardGroupId
            };

            // A non-empty matchId is kept unless createNew is set. Otherwise the Match keeps
            // whatever Id its own initialisation gives it.
            if (matchId != Guid.Empty && !createNew) match.Id = matchId;

            // Session id and time are written only as a pair. If either one is missing, both are
            // left unset.
            if (facilitySessionId != null && sessionDateTime != null)
            {
                match.FacilitySessionId = facilitySessionId;
                match.FacilitySessionDateTime = sessionDateTime;
            }

            lock (_teamLock)
            {
                match.MatchTeams.AddRange(Teams.Select(x => x.ToMatchTeam()).ToList());
            }

            return match;
        }

        /// <summary>
        /// Deep-copies teams and unassigned groups through their Clone methods, but shares the same
        /// Rules collection instance. IsFeatureEnabled, ShowTeamName, IsDirty, HasDeviceError and
        /// the license results are not copied and keep the private constructor's defaults. No
        /// OnSelectionChanged handlers are attached to the copy until AssignPropertyChanged is
        /// called on it.
        /// </summary>
        public GameModeViewModel Clone()
        {
            lock (_cloneLock)
            {
                List<GameModeTeamViewModel> teamClones;
                lock (_teamLock)
                {
                    // ToList snapshots Teams under the lock before cloning, so the clone loop does
                    // not enumerate a collection that another caller could change.
                    teamClones = Teams.ToList().Select(x => x.Clone()).ToList();
                }

                List<HostDeviceGroupViewModel> deviceGroupClones = UnassignedHostDeviceGroups.ToList().Select(x => x.Clone()).ToList();
                return new GameModeViewModel
                {
                    Category = Category,
                    Name = Name,
                    Id = Id,
                    CanEdit = CanEdit,
                    Teams = new ObservableCollection<GameModeTeamViewModel>(teamClones),
                    Duration = Duration,
                    WinningMode = WinningMode,
                    Description = Description,
                    GameModeType = GameModeType,
                    UnassignedHostDeviceGroups = new ConcurrentObservableCollection<HostDeviceGroupViewModel>(deviceGroupClones),
                    Countdown = Countdown,
                    FriendlyFire = FriendlyFire,
                    HasSelectionsChanged = HasSelectionsChanged,
                    IsHovered = IsHovered,
                    Rules = Rules,
                    SelectedShowId = SelectedShowId,
                    ActiveMatchSetupViewModel = ActiveMatchSetupViewModel
                };
            }
        }

        /// <summary>
        /// Inverse of the constructor's GameMode mapping. An empty SelectedShowId is stored as a
        /// null DefaultShowId, and durations are truncated to whole seconds.
        /// </summary>
        public GameMode ToGameMode()
        {
            var gameMode = new GameMode
            {
                Id = Id,
                Name = Name,
                Type = GameModeType,
                Description = Description,
                MatchDuration = (int)Duration.TotalSeconds,
                MatchCountDown = (int)Countdown.TotalSeconds,
                WinningMode = WinningMode,
                Category = Category,
                CanEdit = CanEdit,
                ShowTeamName = ShowTeamName,
                FriendlyFire = FriendlyFire,
                GameModeTeams = new List<Data.GameModeTeam>(),
                DefaultShowId = SelectedShowId != Guid.Empty ? SelectedShowId : null,
            };

            // add to team, the game mode team is set
            lock (_teamLock)
            {
                // Each team receives the new GameMode so that its converted GameModeTeam can refer
                // back to it.
                gameMode.GameModeTeams.AddRange(Teams.Select(x => x.ToGameModeTeam(gameMode)));
            }

            return gameMode;
        }

        /// <summary>
        /// The pool is always built and subscribed. With no match, the teams built in the
        /// constructor are not subscribed here.
        /// </summary>
        private void MapMissionAssignments(Match match, List<HostDeviceGroupViewModel> availableHostDeviceGroups)
        {
            UnassignedHostDeviceGroups = new ConcurrentObservableCollection<HostDeviceGroupViewModel>(availableHostDeviceGroups);
            foreach (var deviceGroupViewModel in UnassignedHostDeviceGroups) deviceGroupViewModel.PropertyChanged += OnSelectionChanged;

            if (match == null) return;
            // Any exception while mapping, such as a missing team, role or group in the First
            // lookups below, falls back to an empty assignment state built from the same groups.
            try
            {
                bool isCustom = match.GameMode.CanEdit;
                if (isCustom)
                {
                    AssignCustomMissionAssignments(match, availableHostDeviceGroups);
                }
                else
                {
                    AssignMissionAssignments(match, availableHostDeviceGroups);
                }
            }
            catch (Exception)
            {
                ResetAndCloneAssignments(availableHostDeviceGroups);
            }

            // Team handlers are attached only after the assignments are in place, so the mapping
            // itself raises no selection notifications here.
            lock (_teamLock)
            {
                foreach (var team in Teams) team.PropertyChanged += OnSelectionChanged;
            }
        }

        /// <summary>
        /// Used for editable modes, whose teams come only from the saved match. Teams are added in
        /// name order with builder numbers starting at 0. Each role is given the counter after its
        /// increment, so the first team is built with 0 and its roles receive 1.
        /// </summary>
        private void AssignCustomMissionAssignments(Match match, List<HostDeviceGroupViewModel> availableHostDeviceGroups)
        {
            lock (_teamLock)
            {
                byte teamNumber = 0;
                foreach (var matchTeam in match.MatchTeams.OrderBy(x => x.Name))
                {
                    var team = new GameModeTeamViewModel.Builder(teamNumber++, Category).SetMatchTeam(matchTeam).Build();
                    Teams.Add(team);

                    foreach (var matchTeamRole in matchTeam.MatchTeamRoles)
                    {
                        var role = new GameModeTeamRoleViewModel(matchTeamRole, team.CustomTeamColor, teamNumber);
                        team.AddRole(role);

                        foreach (var matchHostDevice in matchTeamRole.MatchHostDevices.OrderBy(x => x.PlayerName))
                        {
                            // Devices are matched across all groups by ZigbeeAddress. A saved
                            // device that is not currently available is skipped, so its assignment
                            // is lost.
                            var matchingUnassignedHostDevice = availableHostDeviceGroups.SelectMany(x => x.HostDevices).FirstOrDefault(h => h.ZigbeeAddress == matchHostDevice.ZigbeeAddress);
                            if (matchingUnassignedHostDevice == null) continue;

                            role.AddMatchHostDevice(matchingUnassignedHostDevice, matchHostDevice.Id);
                            // The device leaves its group, found by ArmoryDeviceGroupId, after
                            // being added to the role. First throws if that group is missing, and
                            // MapMissionAssignments catches the throw.
                            var matchingGroup = availableHostDeviceGroups.First(x => x.Id == matchingUnassignedHostDevice.ArmoryDeviceGroupId);
                            matchingGroup.HostDevices.Remove(matchingUnassignedHostDevice);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Used for stock modes, where the teams and roles already exist from the game mode. Saved
        /// assignments are located through GameModeTeamId and GameModeTeamRoleId. A null id
        /// (.Value) or an unknown id (First) throws, and MapMissionAssignments catches it.
        /// </summary>
        private void AssignMissionAssignments(Match match, List<HostDeviceGroupViewModel> availableHostDeviceGroups)
        {
            lock (_teamLock)
            {
                foreach (var matchTeam in match.MatchTeams)
                {
                    var team = Teams.First(x => x.Id == matchTeam.GameModeTeamId.Value);

                    foreach (var matchTeamRole in matchTeam.MatchTeamRoles)
                    {
                        var role = team.Roles.First(x => x.Id == matchTeamRole.GameModeTeamRoleId.Value);

                        foreach (var matchHostDevice in matchTeamRole.MatchHostDevices)
                        {
                            var matchingUnassignedHostDevice = availableHostDeviceGroups.SelectMany(x => x.HostDevices).FirstOrDefault(h => h.ZigbeeAddress == matchHostDevice.ZigbeeAddress);
                            if (matchingUnassignedHostDevice == null) continue;

                            role.AddMatchHostDevice(matchingUnassignedHostDevice, matchHostDevice.Id);
                            var matchingGroup = availableHostDeviceGroups.First(x => x.Id == matchingUnassignedHostDevice.ArmoryDeviceGroupId);
                            matchingGroup.HostDevices.Remove(matchingUnassignedHostDevice);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Training only matters for Solo and Team. Halloween maps to a single type, and any other
        /// category, including Mission, yields Unknown.
        /// </summary>
        private MatchType GetMatchType(MatchSetupMode selectedMode, GameModeCategory gameModeCategory)
        {
            var isTraining = selectedMode == MatchSetupMode.Training;
            switch (gameModeCategory)
            {
                case GameModeCategory.Solo:
                    return isTraining ? MatchType.SoloTraining : MatchType.Solo;
                case GameModeCategory.Halloween:
                    return MatchType.Halloween;
                case GameModeCategory.Team:
                    return isTraining ? MatchType.TeamTraining : MatchType.Team;
                default:
                    return MatchType.Unknown;
            }
        }

        private void UpdateTeamIds()
        {
            byte id = 1;

            lock (_teamLock)
            {
                // Sequential numbering from 1 already gives distinct values for up to 255 teams.
                // The byte counter wraps after 255, which is the only way the duplicate pass below
                // can find anything.
                foreach (var team in Teams) team.TeamNumber = id++;

                // squish any duplicate team numbers
                foreach (var team in Teams.Where(x => Teams.Any(t => t.Id != x.Id && t.TeamNumber == x.TeamNumber)))
                {
                    team.TeamNumber = (byte)GetNextUnusedTeamNumber();
                }
            }
        }

        private int GetNextUnusedTeamNumber()
        {
            // Picks the lowest number in 1..255 not yet used: numbers {1, 2, 4} give 3. If all 255
            // are in use, the set is empty and Min throws.
            return Enumerable.Range(1, 255).Except(Teams.Select(x => (int)x.TeamNumber).ToList()).Min();
        }

        private void UpdateWeaponDamage()
        {
            lock (_teamLock)
            {
                Teams.ForEach(x => x.UpdateDamage(FriendlyFire));
            }
        }

        private void UpdateHealth()
        {
            if (GameModeType != GameModeType.ZombieInfection) return;

            lock (_teamLock)
            {
                // the first team with zombie players on it is the zombie team
                var zombieTeam = Teams.First(t => t.AllHostDevicesFromStandardOrSpecialPlayerRoles.Any(d => d.Role.RoleType == RoleType.Zombie));
                var folkRole = zombieTeam.Roles.First(r => r.RoleType == RoleType.Zombie);
                // Counts every device in the zombie team's standard or special player roles, not
                // only the zombie role's. For example, 4 devices give the zombie role 4 *
                // BorgHealthPerPlayer health.
                int totalZombies = zombieTeam.AllHostDevicesFromStandardOrSpecialPlayerRoles.Count();
                folkRole.UpdateHealth(totalZombies * DamageUtility.BorgHealthPerPlayer);
            }
        }

        private bool CanDeleteTeam(GameModeTeamViewModel gameModeTeamViewModel)
        {
            // A null team compares as null == false, which is false, so the command is disabled.
            // Teams that allow bells or domination boxes can never be deleted.
            var canDelete = CanEdit && gameModeTeamViewModel?.AllowsBellsOrDominationBoxes == false;
            return canDelete;
        }

        private void OnDeleteTeam(GameModeTeamViewModel team)
        {
            foreach (var role in team.Roles)
            {
                // Iterates over a copy, because RemoveHostDevice changes role.HostDevices. Each
                // device goes back to its original group by ArmoryDeviceGroupId, and First throws
                // if that group is no longer in the pool.
                var hostDevices = role.HostDevices.ToArray();
                for (var i = 0; i < hostDevices.Length; i++)
                {
                    var hostDevice = hostDevices[i];
                    role.RemoveHostDevice(hostDevice, true);

                    var group = UnassignedHostDeviceGroups.First(x => x.Id == hostDevice.ArmoryDeviceGroupId);
                    group.HostDevices.Add(hostDevice);
                }
            }
            team.PropertyChanged -= OnSelectionChanged;
            Teams.Remove(team);
            IsDirty = true;
        }

        private bool CanAddTeam(object arg)
        {
            return CanEdit;
        }
        
        private void OnAddTeam(object o)
        {
            // A new team gets the next counter number, this game mode's Id and one default role in
            // the team's colour, so it can take devices at once.
            var team = new GameModeTeamViewModel.Builder(_teamNumber++, Category).SetGameModeId(Id).Build();
            var role = new GameModeTeamRoleViewModel(team.CustomTeamColor, team.TeamNumber);
            team.AddRole(role);
            lock (_teamLock)
            {
               Teams.Add(team);
            }
            team.PropertyChanged += OnSelectionChanged;
            IsDirty = true;
        }

        /// <summary>
        /// Relays child notifications as this model's own. HasSelectionsChanged and
        /// HasDeviceStatusUpdate are only announced, never set, so listeners react to the event
        /// itself. A team's IsDirty marks this model dirty.
        /// </summary>
        private void OnSelectionChanged(object sender, PropertyChangedEventArgs e)
        {
            if (_isUpdating) return;

            if (e.PropertyName == GetPropertyName<GameModeTeamViewModel>(c => c.HasRoleSelectionsChanged) ||
                e.PropertyName == GetPropertyName<HostDeviceGroupViewModel>(c => c.HostDeviceSelectionsChanged))
            {
                OnPropertyChanged(c => c.HasSelectionsChanged);
            }

            if (e.PropertyName == GetPropertyName<GameModeTeamViewModel>(c => c.HasDeviceStatusUpdate))
            {
                OnPropertyChanged(c => c.HasDeviceStatusUpdate);
            }

            if (e.PropertyName == GetPropertyName<GameModeTeamViewModel>(c => c.DeviceErrorCount))
            {
                // Assumes the sender is a team, and reflects only that team's error count, so the
                // last team to report decides the flag.
                HasDeviceError = ((GameModeTeamViewModel)sender).DeviceErrorCount > 0;
            }

            if (e.PropertyName == GetPropertyName<GameModeTeamViewModel>(c => c.IsDirty))
            {
                IsDirty = true;
            }
        }

        public bool IsMatchValid()
        {
            // All returns true for an empty Teams collection, so a mode with no teams counts as
            // valid.
            return Teams.All(x => x.IsMatchValid());
        }

        /// <summary>
        /// Brings this instance in line with a changed GameMode while OnSelectionChanged is muted.
        /// Scalar settings are assigned only when they differ, to avoid needless change
        /// notifications.
        /// </summary>
        public void Update(GameMode gameMode)
        {
            if (_isUpdating) return;
            _isUpdating = true;

            if (FriendlyFire != gameMode.FriendlyFire) FriendlyFire = gameMode.FriendlyFire;
            if ((int)Duration.TotalSeconds != gameMode.MatchDuration) Duration = TimeSpan.FromSeconds(gameMode.MatchDuration);
            if ((int)Countdown.TotalSeconds != gameMode.MatchCountDown) Countdown = TimeSpan.FromSeconds(gameMode.MatchCountDown);
            
            SelectedShowId = gameMode.DefaultShowId ?? Guid.Empty;

            // Existing teams are matched by Id and updated in place. Unknown ids produce new
            // teams, and teams missing from the GameMode are dropped when Teams is replaced.
            var updatedTeams = new List<GameModeTeamViewModel>();
            foreach (var gameModeTeam in gameMode.GameModeTeams)
            {
                var updatedTeam = Teams.FirstOrDefault(x => x.Id == gameModeTeam.Id);
                if (updatedTeam == null)
                {
                    updatedTeam = new GameModeTeamViewModel.Builder(_teamNumber++, Category)
                        .SetGameModeTeam(gameModeTeam)
                        .Build();
                }
                else
                {
                    Teams.Remove(updatedTeam);
                    updatedTeam.Update(gameModeTeam);
                }

                updatedTeams.Add(updatedTeam);
            }

            // Teams are reordered by name and renumbered from 0 in that order, so numbers follow
            // name order after every update.
            Teams.ClearAndAddRange(updatedTeams.OrderBy(x => x.Name));
            _teamNumber = 0;

            lock (_updateLock)
            {
                Teams.ForEach(x => x.TeamNumber = _teamNumber++);
            }

            _isUpdating = false;
        }

        /// <summary>
        /// Applies only to non-editable modes in the Halloween configuration. It reuses a team
        /// named Monsters if one exists, or builds one, and adds a Weak, Normal and Strong role to
        /// it. Health rises 100, 200, 300 while the auto-respawn duration falls 10, 8, 5.
        /// </summary>
        private void SetupHalloweenMode(GameModeConfiguration gameModeConfiguration, GameModeCategory gameModeCategory)
        {
            if (!CanEdit && gameModeConfiguration == GameModeConfiguration.Halloween)
            {
                var existingMonstersTeam = Teams.FirstOrDefault(t => t.Name == DisplayResources.Monsters);
                var monstersTeam = existingMonstersTeam ?? new GameModeTeamViewModel.Builder(_teamNumber++, gameModeCategory)
                    .SetHalloweenTeam()
                    .Build();

                monstersTeam.PropertyChanged += OnSelectionChanged;

                const short HALLOWEEN_HEALTH_WEAK = 100;
                const short HALLOWEEN_HEALTH_NORMAL = 200;
                const short HALLOWEEN_HEALTH_STRONG = 300;

                const short HALLOWEEN_DURATION_WEAK = 10;
                const short HALLOWEEN_DURATION_NORMAL = 8;
                const short HALLOWEEN_DURATION_STRONG = 5;

                monstersTeam.AddRole(CreateHalloweenRole(monstersTeam.TeamNumber, DisplayResources.Weak, HALLOWEEN_HEALTH_WEAK, HALLOWEEN_DURATION_WEAK));
                monstersTeam.AddRole(CreateHalloweenRole(monstersTeam.TeamNumber, DisplayResources.Normal, HALLOWEEN_HEALTH_NORMAL, HALLOWEEN_DURATION_NORMAL));
                monstersTeam.AddRole(CreateHalloweenRole(monstersTeam.TeamNumber, DisplayResources.Strong, HALLOWEEN_HEALTH_STRONG, HALLOWEEN_DURATION_STRONG));

                lock (_teamLock)
                {
                    // The name check prevents a second Monsters team from being added when an
                    // existing one was reused above.
                    if (Teams.All(t => t.Name != DisplayResources.Monsters))
                    {
                        Teams.Add(monstersTeam);
                    }
                }
            }
        }

        /// <summary>
        /// Every Halloween role uses the magenta colour, takes only LaserTag devices, requires none
        /// and allows up to 1000. It is fixed (CanEdit false), flagged IsHalloweenRole, and gets an
        /// empty Id.
        /// </summary>
        private static GameModeTeamRoleViewModel CreateHalloweenRole(byte teamNumber, string title, short health, short autoRespawnDuration)
        {
            return new GameModeTeamRoleViewModel(TeamColor.MagentaTeam, teamNumber)
            {
                Id = Guid.Empty,
                HostDeviceTypes = HostDeviceTypes.LaserTag,
                MinimumDevices = 0,
                MaximumDevices = 1000,
                AutoRespawnDuration = autoRespawnDuration,
                Lives = -1,
                Ammo = 0,
                Health = health,
                PlayerMode = HostDevicePlayerMode.Normal,
                AcceptsRankedPlayers = false,
                RoleType = RoleType.Halloween,
                Name = title,
                CanEdit = false,
                IsHalloweenRole = true
            };
        }

        /// <summary>
        /// A clone is stored, not the given instance, so the pool's group and the caller's group do
        /// not share changes.
        /// </summary>
        public void AddGroup(HostDeviceGroupViewModel hostDeviceGroupViewModel)
        {
            if (!UnassignedHostDeviceGroups.Contains(hostDeviceGroupViewModel))
            {
                UnassignedHostDeviceGroups.AddOnUi(hostDeviceGroupViewModel.Clone());
            }
        }

        /// <summary>
        /// Besides dropping the group from the pool, every assigned device that came from it is
        /// taken out of its role, so no role keeps devices from a group that is gone.
        /// </summary>
        public void RemoveGroup(HostDeviceGroupViewModel hostDeviceGroupViewModel)
        {
            if (!UnassignedHostDeviceGroups.Contains(hostDeviceGroupViewModel)) return;

            UnassignedHostDeviceGroups.RemoveOnUi(hostDeviceGroupViewModel);
            AllAssignedHostDevices.Where(x => x.ArmoryDeviceGroupId == hostDeviceGroupViewModel.Id).ForEach(x => x.RemoveFromRole());
        }

        /// <summary>
        /// Identity is the game mode Id alone, and GetHashCode matches it, so two instances with
        /// different teams or settings but the same Id are equal.
        /// </summary>
        public bool Equals(GameModeViewModel other)
        {
            return other != null && Id.Equals(other.Id);
        }
        public override bool Equals(object obj)
        {
            return Equals(obj as GameModeViewModel);
        }
        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }
    }
}
