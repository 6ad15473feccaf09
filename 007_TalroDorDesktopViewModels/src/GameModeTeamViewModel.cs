using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using TalroDor.Data;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;
using PelbeNo.Windows.Extensions;
using PelbeNo.Windows.ViewModels;
using TargetMatchLevel = TalroDor.Common.Enums.TargetMatchLevel;

namespace TalroDor.Desktop.ViewModels
{
    /// <summary>
    /// One team of a mission being set up: its roles and the host devices assigned to them. It is
    /// built from a game mode team, from a stored match team, as a new team of an editable
    /// mission, or as the Halloween monsters team. Role changes are passed on as team properties
    /// (HasRoleSelectionsChanged, HasDeviceStatusUpdate, DeviceErrorCount, IsDirty).
    /// </summary>
    public class GameModeTeamViewModel : BaseViewModel<GameModeTeamViewModel>
    {
        private GameModeTeamViewModel(byte teamNumber, GameModeCategory gameModeCategory)
        {
            Roles = new ObservableCollection<GameModeTeamRoleViewModel>();
            Id = Guid.NewGuid();
            TeamNumber = teamNumber;
            GameModeCategory = gameModeCategory;
            TargetMatchLevel = TargetMatchLevel.Level1;
        }

        #region Properties

        public Guid Id { get => GetValue(c => c.Id); set => SetValue(c => c.Id, value); }

        public Guid GameModeId { get => GetValue(c => c.GameModeId); set => SetValue(c => c.GameModeId, value); }

        public GameModeType GameModeType { get => GetValue(c => c.GameModeType); set => SetValue(c => c.GameModeType, value); }

        public GameModeCategory GameModeCategory { get => GetValue(c => c.GameModeCategory); set => SetValue(c => c.GameModeCategory, value); }

        public string Name { get => GetValue(c => c.Name); set => SetValue(c => c.Name, value); }

        public byte TeamNumber { get => GetValue(c => c.TeamNumber); set => SetValue(c => c.TeamNumber, value); }

        /// <summary>
        /// Setting the colour recolours every role of the team.
        /// </summary>
        public TeamColor TeamColor
        {
            get => GetValue(c => c.TeamColor);
            set
            {
                SetValue(c => c.TeamColor, value, c => c.CustomTeamColor);
                Roles?.ForEach(x => x.UpdateRoleColor(value));
            }
        }

        /// <summary>
        /// The colour that roles added by hand to this team take.
        /// </summary>
        public TeamColor CustomTeamColor => TeamColor;

        public GameModeTeamDisplayType DisplayType { get => GetValue(c => c.DisplayType); set => SetValue(c => c.DisplayType, value); }

        public short MinimumDevices { get => GetValue(c => c.MinimumDevices); set => SetValue(c => c.MinimumDevices, value); }

        public short MaximumDevices { get => GetValue(c => c.MaximumDevices); set => SetValue(c => c.MaximumDevices, value); }

        public bool CanEdit { get => GetValue(c => c.CanEdit); set => SetValue(c => c.CanEdit, value); }

        public bool IsHalloweenTeam { get => GetValue(c => c.IsHalloweenTeam); set => SetValue(c => c.IsHalloweenTeam, value); }

        /// <summary>
        /// Level and player name of a target match, which plays with the mission's first team.
        /// </summary>
        public TargetMatchLevel TargetMatchLevel { get => GetValue(c => c.TargetMatchLevel); set => SetValue(c => c.TargetMatchLevel, value); }

        public string PlayerName { get => GetValue(c => c.PlayerName); set => SetValue(c => c.PlayerName, value); }

        public ObservableCollection<GameModeTeamRoleViewModel> Roles { get => GetValue(c => c.Roles); private set => SetValue(c => c.Roles, value); }

        public IEnumerable<HostDeviceViewModel> AllHostDevices => Roles.SelectMany(x => x.HostDevices);

        public IEnumerable<HostDeviceViewModel> AllHostDevicesFromStandardOrSpecialPlayerRoles =>
            Roles.Where(x => x.IsStandardPlayerRole || x.IsSpecialPlayerRole).SelectMany(x => x.HostDevices);

        public bool HasRoleSelectionsChanged { get; private set; }

        public bool HasDeviceStatusUpdate { get; private set; }

        public int DeviceErrorCount => Roles.Sum(x => x.DeviceErrorCount);

        /// <summary>A team with a role for bells or domination boxes (the objective team), which the mission editor keeps.</summary>
        public bool AllowsBellsOrDominationBoxes => Roles.Any(x => (x.HostDeviceTypes & (HostDeviceTypes.Bell | HostDeviceTypes.DominationBox)) != 0);

        public bool IsDirty { get => GetValue(c => c.IsDirty); set => SetValue(c => c.IsDirty, value); }

        #endregion

        #region Methods

        public void AddRole(GameModeTeamRoleViewModel role)
        {
            role.PropertyChanged += OnRolePropertyChanged;
            Roles.Add(role);
        }

        public bool Contains(GameModeTeamRoleViewModel role) => Roles.Contains(role);

        /// <summary>
        /// Only an empty role of an editable team can go, and the team keeps at least one role, so
        /// no assigned device is lost with it.
        /// </summary>
        public bool CanDeleteRole(GameModeTeamRoleViewModel role) => CanEdit && Roles.Count > 1 && Contains(role) && role.CanDeleteRole && role.IsEmpty;

        public void DeleteRole(GameModeTeamRoleViewModel role)
        {
            if (!CanDeleteRole(role)) return;

            role.PropertyChanged -= OnRolePropertyChanged;
            Roles.Remove(role);
            IsDirty = true;
        }

        public void ResetAssignments() => Roles.ForEach(x => x.ResetAssignments());

        public void AssignPropertyChanged()
        {
            foreach (var role in Roles)
            {
                role.PropertyChanged -= OnRolePropertyChanged;
                role.PropertyChanged += OnRolePropertyChanged;
                role.AssignPropertyChanged();
            }
        }

        public void UnassignPropertyChanged()
        {
            foreach (var role in Roles)
            {
                role.PropertyChanged -= OnRolePropertyChanged;
                role.UnassignPropertyChanged();
            }
        }

        public void UpdateDamage(bool friendlyFire) => Roles.ForEach(x => x.UpdateDamage(friendlyFire));

        /// <summary>
        /// Every role must be valid, and a team minimum or maximum above 0 bounds the team's device
        /// count.
        /// </summary>
        public bool IsMatchValid()
        {
            var deviceCount = AllHostDevices.Count();
            return Roles.All(x => x.IsMatchValid())
                   && (MinimumDevices < 1 || deviceCount >= MinimumDevices)
                   && (MaximumDevices < 1 || deviceCount <= MaximumDevices);
        }

        /// <summary>
        /// Takes the game mode team's name, display, colour and limits, and refreshes the roles it
        /// still has; roles of other ids are kept as they are.
        /// </summary>
        public void Update(GameModeTeam gameModeTeam)
        {
            Name = ToDisplayName(gameModeTeam.Name);
            DisplayType = gameModeTeam.DisplayType;
            MinimumDevices = gameModeTeam.MinimumDevices;
            MaximumDevices = gameModeTeam.MaximumDevices;
            TeamColor = gameModeTeam.Color;

            foreach (var gameModeTeamRole in gameModeTeam.GameModeTeamRoles ?? new List<GameModeTeamRole>())
                Roles.FirstOrDefault(x => x.Id == gameModeTeamRole.Id)?.Update(gameModeTeamRole);
        }

        /// <summary>
        /// Roles are cloned with their devices; the clone listens to its own roles.
        /// </summary>
        public GameModeTeamViewModel Clone()
        {
            var team = new GameModeTeamViewModel(TeamNumber, GameModeCategory)
            {
                Id = Id, GameModeId = GameModeId, GameModeType = GameModeType, Name = Name, DisplayType = DisplayType,
                MinimumDevices = MinimumDevices, MaximumDevices = MaximumDevices, CanEdit = CanEdit, IsHalloweenTeam = IsHalloweenTeam,
                TargetMatchLevel = TargetMatchLevel, PlayerName = PlayerName, TeamColor = TeamColor
            };
            Roles.ForEach(x => team.AddRole(x.Clone()));
            team.IsDirty = IsDirty;
            return team;
        }

        public MatchTeam ToMatchTeam()
        {
            var matchTeam = new MatchTeam
            {
                Name = Name,
                Color = TeamColor,
                DisplayType = DisplayType,
                GameModeTeamId = CanEdit || IsHalloweenTeam ? null : (Guid?)Id,
                MatchTeamRoles = new List<MatchTeamRole>(),
            };

            matchTeam.MatchTeamRoles.AddRange(Roles.Select(x => x.ToMatchTeamRole()).ToList());

            return matchTeam;
        }

        public GameModeTeam ToGameModeTeam(GameMode gameMode)
        {
            var gameModeTeam = new GameModeTeam
            {
                Id = Id,
                GameModeId = gameMode.Id,
                GameMode = gameMode,
                Name = Name,
                DisplayType = DisplayType,
                MinimumDevices = MinimumDevices,
                MaximumDevices = MaximumDevices,
                Color = TeamColor,
            };

            gameModeTeam.GameModeTeamRoles = Roles.Select(x => x.ToGameModeTeamRole(gameModeTeam)).ToList();

            return gameModeTeam;
        }

        private void OnRolePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == GetPropertyName<GameModeTeamRoleViewModel>(c => c.HostDeviceSelectionsChanged) ||
                e.PropertyName == GetPropertyName<GameModeTeamRoleViewModel>(c => c.IsSelected))
            {
                OnPropertyChanged(c => c.HasRoleSelectionsChanged);
            }

            if (e.PropertyName == GetPropertyName<GameModeTeamRoleViewModel>(c => c.HasDeviceStatusUpdate))
            {
                OnPropertyChanged(c => c.HasDeviceStatusUpdate);
            }

            if (e.PropertyName == GetPropertyName<GameModeTeamRoleViewModel>(c => c.DeviceErrorCount))
            {
                OnPropertyChanged(c => c.DeviceErrorCount);
            }
        }

        /// <summary>
        /// A stored name that is a resource key shows its localized text; any other name shows as
        /// stored.
        /// </summary>
        private static string ToDisplayName(string name)
        {
            var displayResource = string.IsNullOrEmpty(name) ? null : DynamicResourceManager.GetString(name);
            return string.IsNullOrEmpty(displayResource) ? name : displayResource;
        }

        #endregion

        /// <summary>
        /// Builds a team numbered teamNumber in a mission of the given category; the roles of a game
        /// mode team are made at Build, so they see the active match setup given before.
        /// </summary>
        public class Builder
        {
            private readonly GameModeTeamViewModel _team;
            private GameModeTeam _gameModeTeam;
            private Func<MatchSetupViewModel> _activeMatchSetupViewModel;

            public Builder(byte teamNumber, GameModeCategory gameModeCategory)
            {
                _team = new GameModeTeamViewModel(teamNumber, gameModeCategory);
            }

            public Builder SetGameModeTeam(GameModeTeam gameModeTeam)
            {
                _gameModeTeam = gameModeTeam;
                _team.Id = gameModeTeam.Id;
                _team.GameModeId = gameModeTeam.GameModeId;
                _team.Update(gameModeTeam);
                if (gameModeTeam.GameMode != null)
                {
                    _team.CanEdit = gameModeTeam.GameMode.CanEdit;
                    _team.GameModeType = gameModeTeam.GameMode.Type;
                }

                return this;
            }

            public Builder SetActiveMatchSetupViewModel(Func<MatchSetupViewModel> activeMatchSetupViewModel)
            {
                _activeMatchSetupViewModel = activeMatchSetupViewModel;
                return this;
            }

            /// <summary>
            /// A team rebuilt from a stored match; its roles are added by the caller. Its id is the
            /// game mode team's when the match kept one.
            /// </summary>
            public Builder SetMatchTeam(MatchTeam matchTeam)
            {
                _team.Id = matchTeam.GameModeTeamId ?? Guid.NewGuid();
                _team.Name = ToDisplayName(matchTeam.Name);
                _team.DisplayType = matchTeam.DisplayType;
                _team.TeamColor = matchTeam.Color;
                _team.CanEdit = matchTeam.GameModeTeamId == null;
                return this;
            }

            /// <summary>
            /// A new team added by hand to an editable mission.
            /// </summary>
            public Builder SetGameModeId(Guid gameModeId)
            {
                _team.GameModeId = gameModeId;
                _team.Name = DisplayResources.NewTeam;
                // Teams added by hand take the team colours in turn by their number.
                var colors = TeamColorUtility.AllColors.ToList();
                _team.TeamColor = colors[_team.TeamNumber % colors.Count];
                _team.CanEdit = true;
                return this;
            }

            public Builder SetHalloweenTeam()
            {
                _team.Name = DisplayResources.Monsters;
                _team.TeamColor = TeamColor.MagentaTeam;
                _team.IsHalloweenTeam = true;
                _team.CanEdit = false;
                return this;
            }

            public GameModeTeamViewModel Build()
            {
                if (_gameModeTeam?.GameModeTeamRoles != null)
                {
                    foreach (var gameModeTeamRole in _gameModeTeam.GameModeTeamRoles.OrderBy(x => x.Name))
                        _team.AddRole(new GameModeTeamRoleViewModel(gameModeTeamRole, _team.TeamColor, _team.TeamNumber, _activeMatchSetupViewModel));
                }

                return _team;
            }
        }
    }
}
