/*
 * View model for one team in a game mode: it holds ordered roles, and each role owns a collection
 * of host devices. The team listens to every role's device collection and mirrors the devices into
 * TeamHostDevices, so the team-level list follows role changes. In non-tactical modes,
 * CheckCustomRoles adds a custom role whenever there are no roles or every role is full, so a role
 * with room stays available. The team's name and colour come either from its own settings or,
 * depending on the game mode, from the group names and colours of its assigned devices.
 * Drag-and-drop swapping checks with CanSwap and then dispatches to the Swap overload for the
 * target type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
using TalroDor.Windows.ViewModels.Enums;
using TalroDor.Common.Enums;
using TalroDor.Windows.ViewModels.Extensions;
using TalroDor.Windows.ViewModels.Interfaces;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Controls;
using PelbeNo.Windows.Extensions;
using PelbeNo.Windows.ViewModels;
using TalroDor.Common.Interfaces;

namespace TalroDor.Windows.ViewModels
{
    public class TeamViewModel : BaseViewModel<TeamViewModel>, ISwapTagObject, IGameModeTeam
    {
        /// <summary>
        /// AddCustomRole gives this name to every role it creates.
        /// </summary>
        private const string CustomRoleName = "CustomRole";

        /// <summary>
        /// Shared setup for both public constructors; the collections start empty so that AddRole
        /// can fill them and subscribe to each role.
        /// </summary>
        private TeamViewModel(byte teamNumber, GameModeViewModel gameMode)
        {
            TeamNumber = teamNumber;
            GameMode = gameMode;

            TeamHostDevices = new ObservableCollection<HostDeviceViewModel>();
            Roles = new ObservableCollection<TeamRoleViewModel>();

            // The command parameter must be a HostDeviceViewModel or null, because the cast throws
            // for any other type.
            CopyDetailsToTeamCommand = new RelayCommand(p => CopyDetailsToTeam((HostDeviceViewModel)p));
        }

        public TeamViewModel(byte teamNumber, GameModeViewModel gameMode, string name, TeamColor color) : this(teamNumber, gameMode)
        {
            Id = Guid.NewGuid();
            Name = name;
            CustomTeamColor = color;
        }

        public TeamViewModel(byte teamNumber, GameModeViewModel gameMode, IGameModeTeam team) : this(teamNumber, gameMode)
        {
            Id = team.Id;
            Name = team.Name;
            DisplayType = team.DisplayType;
            MinimumDevices = team.MinimumDevices;
            MaximumDevices = team.MaximumDevices;
            CustomTeamColor = team.Color;

            // Roles with unlimited device slots come first, then roles are ordered by PlayerMode
            // and then by name. AddRole is used instead of Roles.Add so that each role's devices
            // are mirrored and its handlers are attached.
            foreach (var role in team.GameModeTeamRoles.Select(x => new TeamRoleViewModel(this, x)).OrderByDescending(x => x.HasUnlimitedDeviceSlots).ThenBy(x => x.PlayerMode).ThenBy(x => x.Name))
            {
                AddRole(role);
            }

            // Runs after all roles are loaded, so a custom role is added only if none of the
            // loaded roles has room.
            CheckCustomRoles();
        }

        public GameModeViewModel GameMode
        {
            get => GetValue<GameModeViewModel>(c => c.GameMode);
            set => SetValue(c => c.GameMode, value);
        }

        public Guid Id
        {
            get => GetValue<Guid>(c => c.Id);
            set => SetValue(c => c.Id, value);
        }

        public Guid GameModeId => GameMode.Id;

        public byte TeamNumber
        {
            get => GetValue<byte>(c => c.TeamNumber);
            set => SetValue(c => c.TeamNumber, value);
        }

        public string Name
        {
            get => GetValue<string>(c => c.Name);
            // NameDisplay is derived from Name, so it is also raised as changed.
            set => SetValue(c => c.Name, value, c => c.NameDisplay);
        }

        public string NameDisplay
        {
            get
            {
                // With devices assigned, the device count is added to TeamName through the
                // resource format; with no devices, TeamName is shown alone.
                return HaveAnyRoleHostDeviceViewModels()
                    ? DisplayResources.TeamTitleFormat.FormatWith(TeamName, AllRoleHostDeviceViewModels().Count())
                    : TeamName;
            }
        }

        public string TeamName
        {
            get
            {
                // Custom and high-volume modes always show the configured name. Other modes show
                // the devices' dominant group name, alone or joined to Name through
                // GenericSeparator, depending on ShowTeamName.
                if (GameMode.IsCustomOrHighVolume)
                {
                    return Name;
                }

                if (!HaveAnyRoleHostDeviceViewModels())
                {
                    return Name;
                }

                var mostCommonGroupName = GetMostCommonGroupName();
                if (!GameMode.ShowTeamName)
                {
                    return mostCommonGroupName;
                }

                return DisplayResources.GenericSeparator.FormatWith(Name, mostCommonGroupName);
            }
        }

        private string GetMostCommonGroupName()
        {
            if (!HaveAnyRoleHostDeviceViewModels())
            {
                return Name;
            }

            var groupCounts = new Dictionary<string, int>();
            var hostDevices = AllRoleHostDeviceViewModels();
            // A single device needs no counting; its group name is returned directly.
            if (hostDevices.Length == 1)
            {
                return hostDevices.First().GroupName;
            }

            var maxCount = 0;
            // Counts devices per group name and tracks the highest count as it goes.
            foreach (var group in hostDevices.Select(x => x.GroupName))
            {
                if (!groupCounts.ContainsKey(group))
                {
                    groupCounts.Add(group, 0);
                }

                var newCount = groupCounts[@group] += 1;
                if (maxCount < newCount)
                {
                    maxCount = newCount;
                }
            }

            // Ties are broken by ordinal-independent key order: for groups A, B, B, A both counts
            // are 2, so "A" is returned.
            return groupCounts.Where(x => x.Value == maxCount).OrderBy(x => x.Key).First().Key;
        }

        public GameModeTeamDisplayType DisplayType
        {
            get => GetValue<GameModeTeamDisplayType>(c => c.DisplayType);
            set => SetValue(c => c.DisplayType, value);
        }

        public short MinimumDevices
        {
            get => GetValue<short>(c => c.MinimumDevices);
            set => SetValue(c => c.MinimumDevices, value);
        }

        public short MaximumDevices
        {
            get => GetValue<short>(c => c.MaximumDevices);
            set => SetValue(c => c.MaximumDevices, value);
        }

        /// <summary>
        /// True only when some role is unlimited and the team itself sets no positive maximum.
        /// </summary>
        public bool HasUnlimitedDeviceSlots => Roles.Any(x => x.HasUnlimitedDeviceSlots) && MaximumDevices <= 0;

        /// <summary>
        /// In tactical modes the colour comes from the assigned devices; in all other modes it is
        /// the team's own CustomTeamColor.
        /// </summary>
        public TeamColor Color => GameModeCategory != GameModeCategory.TacticalGameMode ? CustomTeamColor : TeamColorFromHostDevies;
        public short ColorId => (short)Color;

        public Brush ColorBrush
        {
            get => Color.ToBrush();
            // In tactical modes the colour is derived from the devices and cannot be set, so the
            // setter throws there.
            set
            {
                if (GameModeCategory == GameModeCategory.TacticalGameMode)
                {
                    throw new InvalidOperationException();
                }
                CustomTeamColor = value.ToTeamColor();
            }
        }

        public TeamColor TeamColorFromHostDevies
        {
            get
            {
                var hostDevices = AllRoleHostDeviceViewModels();
                if (hostDevices.Any())
                {
                    // Picks the most frequent device colour. OrderByDescending is stable, so on a
                    // tie the colour met first in role order wins.
                    var color = hostDevices.GroupBy(x => x.Color).OrderByDescending(x => x.Count()).First().Key;
                    return color;
                }
                else
                {
                    // A team with no devices falls back to its own colour.
                    return CustomTeamColor;
                }
            }
        }

        /// <summary>
        /// Rebuilt on every call by flattening all roles' device collections; no result is cached.
        /// </summary>
        private HostDeviceViewModel[] AllRoleHostDeviceViewModels() => 
            Roles.SelectMany(x => x.HostDevices).ToArray();

        private bool HaveAnyRoleHostDeviceViewModels() => AllRoleHostDeviceViewModels().Any();

        public TeamColor CustomTeamColor
        {
            get => GetValue<TeamColor>(c => c.CustomTeamColor);
            // Color and ColorBrush both depend on this value, so they are raised as changed too.
            set => SetValue(c => c.CustomTeamColor, value, c => c.Color, c => c.ColorBrush);
        }

        public ICollection<Brush> AvailableColors => TeamColorUtility.TeamColorToBrushDictionary.Values;

        public ObservableCollection<TeamRoleViewModel> Roles
        {
            get => GetValue<ObservableCollection<TeamRoleViewModel>>(c => c.Roles);
            set => SetValue(c => c.Roles, value);
        }

        /// <summary>
        /// ToList returns a new list, so changes made to it through the interface do not affect
        /// Roles.
        /// </summary>
        ICollection<IGameModeTeamRole> IGameModeTeam.GameModeTeamRoles => Roles.ToList<IGameModeTeamRole>();

        public ObservableCollection<HostDeviceViewModel> TeamHostDevices
        {
            get => GetValue<ObservableCollection<HostDeviceViewModel>>(c => c.TeamHostDevices);
            set => SetValue(c => c.TeamHostDevices, value);
        }

        public ICommand CopyDetailsToTeamCommand
        {
            get => GetValue<ICommand>(c => c.CopyDetailsToTeamCommand);
            set => SetValue(c => c.CopyDetailsToTeamCommand, value);
        }

        public GameModeCategory GameModeCategory => GameMode.Category;

        /// <summary>
        /// Keeps TeamHostDevices in step with the role collections this handler is attached to by
        /// AddRole.
        /// </summary>
        private void RoleHostDevicesOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (var device in e.NewItems.OfType<HostDeviceViewModel>())
                    {
                        TeamHostDevices.Add(device);
                        // An added device may fill the last free slot, so custom roles are checked
                        // after each addition.
                        CheckCustomRoles();
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                case NotifyCollectionChangedAction.Reset:
                    foreach (var device in e.OldItems.OfType<HostDeviceViewModel>())
                    {
                        TeamHostDevices.Remove(device);
                    }
                    CheckCustomRoles();
                    break;
            }
            // Device changes can shift the tactical colour, so all three colour properties are
            // raised whatever the action was.
            OnPropertyChanged(c => c.TeamColorFromHostDevies);
            OnPropertyChanged(c => c.Color);
            OnPropertyChanged(c => c.ColorBrush);
        }

        public void RemoveHostDevice(HostDeviceViewModel hostDevice)
        {
            // Iterates over a snapshot because removing a device triggers the collection handler,
            // which may add a custom role to Roles during the loop.
            foreach (var role in Roles.ToList())
            {
                if (role.HostDevices.Contains(hostDevice))
                {
                    role.HostDevices.Remove(hostDevice);
                }
            }
        }

        public void RemoveRole(TeamRoleViewModel role)
        {
            if (role == null)
            {
                return;
            }

            foreach (var hostDevice in role.HostDevices)
            {
                hostDevice.RemoveFromRole();
            }
            // Detaching both handlers stops this role's later changes from reaching the team's
            // mirrored list and name display.
            role.PropertyChanged -= RolePropertyChanged;
            role.HostDevices.CollectionChanged -= RoleHostDevicesOnCollectionChanged;
        }

        private void CheckCustomRoles()
        {
            // Tactical modes never receive extra roles.
            if (GameModeCategory == GameModeCategory.TacticalGameMode)
            {
                return;
            }

            if (Roles.Count == 0 || Roles.All(r => r.IsFull))
            {
                AddCustomRole();
            }
        }

        public void RemoveEmptyRoles()
        {
            var emptyRoles = Roles.Where(x => x.IsEmpty).ToList();
            // The loop stops one short of the end, so the last empty role in list order is kept.
            // For example, with three empty roles, two are removed.
            for (var i = 0; i < emptyRoles.Count - 1; i++)
            {
                Roles.Remove(emptyRoles[i]);
            }
        }

        public void AddCustomRole()
        {
            if (GameModeCategory == GameModeCategory.TacticalGameMode)
            {
                return;
            }

            // The new role copies details from the first role that has devices, or else from the
            // first role. With no roles at all, it keeps the details set by its own constructor.
            var role = new TeamRoleViewModel(this, CustomRoleName);
            var matchedRole = Roles.FirstOrDefault(x => !x.IsEmpty) ?? Roles.FirstOrDefault();
            if (matchedRole != null)
            {
                role.UpdateDetails(matchedRole);
            }
            AddRole(role);
        }

        public void AddRole(TeamRoleViewModel role)
        {
            if (role == null)
            {
                return;
            }

            // The role's existing devices are mirrored before subscribing, so each device is added
            // to TeamHostDevices once; the handler then covers later changes.
            TeamHostDevices.AddRange(role.HostDevices);
            role.PropertyChanged += RolePropertyChanged;
            role.HostDevices.CollectionChanged += RoleHostDevicesOnCollectionChanged;
            Roles.Add(role);
        }

        private void RolePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change to a role's NameDisplay is passed on, as a change to this team's
            // NameDisplay.
            if (e.PropertyName == GetPropertyName<TeamRoleViewModel>(c => c.NameDisplay))
            {
                OnPropertyChanged(c => c.NameDisplay);
            }
        }

        public bool CanSwap(ISwapTagObject swapWith)
        {
            // A team can swap with any other team, but never with itself or with a role.
            if (swapWith is TeamViewModel)
            {
                return swapWith != this;
            }

            if (swapWith is TeamRoleViewModel)
            {
                return false;
            }

            var player = swapWith as HostDeviceViewModel;
            if (player != null)
            {
                // A single device is accepted only if some role has room and matches that device.
                return Roles.Any(x => !x.IsFull && x.IsHostDeviceMatch(player));
            }

            var group = swapWith as HostDeviceGroupViewModel;
            if (group != null)
            {
                // A group is accepted if any non-full role matches at least one device in the
                // group.
                return Roles.Any(r => !r.IsFull && group.HostDevices.Any(r.IsHostDeviceMatch));
            }

            if (swapWith is MatchSetupPageViewModel)
            {
                // Dropping onto the setup page means unassigning, which is only possible when some
                // role has devices.
                return Roles.Any(x => !x.IsEmpty);
            }

            return false;
        }

        public bool ShouldContinueSwapping(ISwapTagObject lastSwapWith)
        {
            // Dragging continues only while a role still has room and the last item was a device
            // or a group.
            var hasFreeRoleSpot = Roles.Any(x => !x.IsFull);
            var isHostDeviceGroup = lastSwapWith is HostDeviceGroupViewModel;
            var isHostDevice = lastSwapWith is HostDeviceViewModel;
            return hasFreeRoleSpot && (isHostDeviceGroup || isHostDevice);
        }

        public void Swap(TeamViewModel swapWith)
        {
            // Both lists are copied before any device leaves its role, because removing devices
            // changes the mirrored TeamHostDevices.
            var thisDevices = TeamHostDevices.ToList();
            var otherDevices = swapWith.TeamHostDevices.ToList();

            foreach (var roleHostDevice in thisDevices)
            {
                roleHostDevice.RemoveFromRole();
            }

            foreach (var roleHostDevice in otherDevices)
            {
                roleHostDevice.RemoveFromRole();
            }

            // Each of this team's devices is offered to the other team. Devices that no role there
            // accepts are left without a role.
            foreach (var roleHostDevice in thisDevices)
            {
                swapWith.Swap(roleHostDevice);
                if (roleHostDevice.Role == null)
                {
                    roleHostDevice.RemoveFromRole();
                }
            }

            foreach (var roleHostDevice in otherDevices)
            {
                Swap(roleHostDevice);
                if (roleHostDevice.Role == null)
                {
                    roleHostDevice.RemoveFromRole();
                }
            }
        }

        public void Swap(HostDeviceViewModel swapWith)
        {
            // The first role in order whose CanSwap accepts the device takes it. If no role
            // accepts it, the device stays where it was.
            var matchedRole = Roles.FirstOrDefault(x => x.CanSwap(swapWith));
            if (matchedRole != null)
            {
                swapWith.RemoveFromRole();
                matchedRole.AddHostDevice(swapWith);
            }
        }

        public void Swap(MatchSetupPageViewModel swapWith)
        {
            // Works on a copy because each removal shrinks TeamHostDevices through the collection
            // handler.
            foreach (var hostDevice in TeamHostDevices.ToList())
            {
                hostDevice.RemoveFromRole();
            }
        }

        public void Swap(HostDeviceGroupViewModel swapWith)
        {
            // Only the group's devices shown as unassigned are offered, and each is placed on its
            // own, so devices with no matching role are skipped.
            foreach (var hostDevice in swapWith.HostDevices.Where(x => x.ShowInUnassigned))
            {
                Swap(hostDevice);
            }
        }

        private void CopyDetailsToTeam(HostDeviceViewModel hostDevice)
        {
            if (hostDevice == null)
            {
                return;
            }

            // Every role takes its details from the given device's role; a null device changes
            // nothing.
            foreach (var role in Roles)
            {
                role.UpdateDetails(hostDevice.Role);
            }
        }

        public void UpdateDamage(bool friendlyFire)
        {
            // Passes the friendly-fire setting on to each role.
            foreach (var role in Roles)
            {
                role.UpdateDamage(friendlyFire);
            }
        }

        protected override void Dispose(bool disposing)
        {
            lock (this)
            {
                // A second call returns at once, so GameMode is disposed at most once through this
                // team.
                if (Disposed) { return; }
                if (disposing && GameMode != null)
                {
                    GameMode.Dispose();
                }
                base.Dispose(disposing);
            }
        }
    }
}
