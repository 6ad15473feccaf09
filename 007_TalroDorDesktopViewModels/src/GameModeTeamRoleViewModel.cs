/*
 * Holds one team role in a match setup: its settings (device limits, lives, health, ammo, respawn
 * time, allowed device types, player mode) and the host device view models assigned to it. It can
 * be built from a game-mode role, from a match role or from defaults, and it converts back to
 * either entity. AddHostDevice and RemoveHostDevice keep membership, each device's Role and
 * PropertyChanged subscriptions in step. Device changes are relayed as role-level notifications
 * for selection, status, error and low-battery indicators. Display colors and brushes come from
 * the team color or from the assigned devices. UpdateDisplay must be given the current selection
 * before CanDropSelectedHostDevices and the error indicators mean anything.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Media;
using TalroDor.Data;
using TalroDor.Desktop.ViewModels.Extensions;
using TalroDor.Desktop.ViewModels.Helpers;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;
using PelbeNo.Windows.Collections;
using PelbeNo.Windows.Extensions;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
    public class GameModeTeamRoleViewModel : BaseViewModel<GameModeTeamRoleViewModel>
    {
        /// <summary>
        /// Used for Ammo whenever the source entity has no ammo value.
        /// </summary>
        private const int DefaultAmmo = 0;
        /// <summary>
        /// True while the IsSelected setter pushes a value into every device, so that the device
        /// change events coming back through OnHostDevicePropertyChanged are not raised again as
        /// role IsSelected changes in the middle of the loop.
        /// </summary>
        private bool _isChildNotification;
        /// <summary>
        /// Resource key looked up when a match role arrives with no name.
        /// </summary>
        private const string PlayersResource = "Players";
        
        /// <summary>
        /// Chains to the private constructor first, so HostDevices exists before anything else
        /// runs. Update supplies Name, Health, Lives and Ammo. The navigation chain
        /// role.GameModeTeam.GameMode must be loaded. The factory is stored and called again on
        /// every AddHostDevice.
        /// </summary>
        public GameModeTeamRoleViewModel(GameModeTeamRole role, TeamColor teamColor, byte teamNumber, Func<MatchSetupViewModel> activeMatchSetupViewModel) : this()
        {
            Id = role.Id;
            Update(role);
            MinimumDevices = role.MinimumDevices;
            MaximumDevices = role.MaximumDevices;
            HostDeviceTypes = role.HostDeviceTypes;
            AutoRespawnDuration = role.AutoRespawnDuration;
            PlayerMode = role.PlayerMode;
            RoleType = role.RoleType;
            TeamColor = teamColor;
            TeamNumber = teamNumber;
            CanEdit = role.GameModeTeam.GameMode.CanEdit;
            AutoFill = role.AutoFill;
            GameModeType = role.GameModeTeam.GameMode.Type;
            WinningMode = role.GameModeTeam.GameMode.WinningMode;
            GameModeCategory = role.GameModeTeam.GameMode.Category;
            ActiveMatchSetupViewModel = activeMatchSetupViewModel;

            // The team id is kept only for editable game modes; otherwise it stays null.
            if (CanEdit)
                GameModeTeamId = role.GameModeTeamId;
        }

        /// <summary>
        /// Chains to the defaults constructor, so Id is a fresh Guid and is not taken from the
        /// match role. ActiveMatchSetupViewModel stays null, which means AddHostDevice skips
        /// copying connection status. AutoFill stays false.
        /// </summary>
        public GameModeTeamRoleViewModel(MatchTeamRole matchTeamRole, TeamColor teamColor, byte teamNumber)
            : this(teamColor, teamNumber)
        {
            var displayResource = DynamicResourceManager.GetString(matchTeamRole.Name);
            GameModeTeamId = null;
            // An empty name becomes the Players resource. Otherwise the localized string is used
            // when one is found, and the raw name when it is not. For example, "Medic" with no
            // resource stays "Medic". Because the Name setter ignores empty values, an empty
            // lookup result leaves the default name from the chained constructor.
            Name = string.IsNullOrEmpty(matchTeamRole.Name) ? DynamicResourceManager.GetString(PlayersResource) : string.IsNullOrEmpty(displayResource) ? matchTeamRole.Name : displayResource;
            MinimumDevices = matchTeamRole.MinimumDevices;
            MaximumDevices = matchTeamRole.MaximumDevices;
            // Lives is respawns plus one. MaximumRespawns 2 gives 3 lives, and -1 gives 0 lives,
            // which LivesToRespawns maps back to -1.
            Lives = (short)(matchTeamRole.MaximumRespawns + 1);
            AutoRespawnDuration = matchTeamRole.AutoRespawnDuration;
            Ammo = matchTeamRole.Ammo ?? DefaultAmmo;
            Health = matchTeamRole.Health;
            HostDeviceTypes = matchTeamRole.HostDeviceTypes;
            RoleType = matchTeamRole.RoleType;
            CanEdit = true;
            PlayerMode = matchTeamRole.PlayerMode;
            RoleType = matchTeamRole.RoleType;
            // Only a Specop match gives the Special category; every other match type is Standard.
            GameModeCategory = matchTeamRole.MatchTeam.Match.MatchType == PelbeNo.Common.Enums.MatchType.Specop ? GameModeCategory.Special : GameModeCategory.Standard;
        }

        /// <summary>
        /// Builds an editable role with default limits and settings. Id is a new Guid and no
        /// game-mode team is linked.
        /// </summary>
        public GameModeTeamRoleViewModel(TeamColor teamColor, byte teamNumber) : this()
        {
            Id = Guid.NewGuid();
            GameModeTeamId = null;
            Name = DisplayResources.Players;
            MinimumDevices = 0;
            MaximumDevices = 1000;
            Lives = 0;
            HostDeviceTypes = HostDeviceTypes.StandAlone | HostDeviceTypes.Weapon | HostDeviceTypes.Vest;
            Health = 100;
            AutoRespawnDuration = 0;
            Ammo = DefaultAmmo;
            PlayerMode = HostDevicePlayerMode.Normal;
            RoleType = RoleType.Player;
            TeamColor = teamColor;
            TeamNumber = teamNumber;
            CanEdit = true; 
        }

        /// <summary>
        /// Every public constructor chains here, and Clone uses it through an object initializer.
        /// Ranked players are accepted unless something later turns this off.
        /// </summary>
        private GameModeTeamRoleViewModel()
        {
            HostDevices = new ConcurrentObservableCollection<HostDeviceViewModel>();
            AcceptsRankedPlayers = true;
        }
        
        public Guid Id
        {
            get { return GetValue(c => c.Id); }
            set { SetValue(c => c.Id, value); }
        }

        /// <summary>
        /// Written by AddMatchHostDevice and overwritten by each call, so it holds only the last id
        /// given.
        /// </summary>
        public Guid MatchHostDeviceId
        {
            get { return GetValue(c => c.MatchHostDeviceId); }
            set { SetValue(c => c.MatchHostDeviceId, value); }
        }

        public string Name
        {
            get { return GetValue(c => c.Name); }
            set
            {
                // Null or empty names are ignored and the previous name is kept.
                if (string.IsNullOrEmpty(value))
                    return;
                
                SetValue(c => c.Name, value);
            }
        }

        public short MinimumDevices
        {
            get { return GetValue(c => c.MinimumDevices); }
            set { SetValue(c => c.MinimumDevices, value); }
        }

        public short MaximumDevices
        {
            get { return GetValue(c => c.MaximumDevices); }
            // IsFull is also named here because it is derived from MaximumDevices.
            set { SetValue(c => c.MaximumDevices, value, c=>c.IsFull); }
        }

        public byte TeamNumber
        {
            get { return GetValue(c => c.TeamNumber); }
            set { SetValue(c => c.TeamNumber, value); }
        }

        /// <summary>
        /// Replaced only in Clone. Adding to or removing from the collection directly skips the
        /// Role assignment and event subscription done by AddHostDevice and RemoveHostDevice.
        /// </summary>
        public ConcurrentObservableCollection<HostDeviceViewModel> HostDevices
        {
            get { return GetValue(c => c.HostDevices); }
            set { SetValue(c => c.HostDevices, value); }
        }

        public HostDeviceTypes HostDeviceTypes
        {
            get { return GetValue(c => c.HostDeviceTypes); }
            set { SetValue(c => c.HostDeviceTypes, value); }
        }

        public short Health
        {
            get { return GetValue(c => c.Health); }
            // Clamped below at 0 with no upper bound here; UpdateHealth caps at short.MaxValue
            // before assigning.
            set { SetValue(c => c.Health, Math.Max((short)0, value)); }
        }

        public short AutoRespawnDuration
        {
            get { return GetValue(c => c.AutoRespawnDuration); }
            // Clamped to the range 0 to 65. For example, 100 becomes 65 and -5 becomes 0.
            set { SetValue(c => c.AutoRespawnDuration, ((short)Math.Min((short)65, Math.Max((short)0, value)))); }
        }
        
        public short Lives
        {
            get { return GetValue(c => c.Lives); }
            set { SetValue(c => c.Lives, AdjustToTolerance(value)); }
        }

        /// <summary>
        /// Negative values and values above 250 both become 0, not the nearest bound. For example,
        /// 251 becomes 0, 250 stays 250 and -3 becomes 0.
        /// </summary>
        private static short AdjustToTolerance(short value)
        {
            const short standardMax = 250;

            if (value < 0)
                value = 0;
            if (value > standardMax)
                value = 0;

            return value;
        }
        
        public short Ammo
        {
            get { return GetValue(c => c.Ammo); }
            set { SetValue(c => c.Ammo, Math.Max((short) 0, value)); }
        }
         
        /// <summary>
        /// Controls whether GameModeTeamId is kept, forces AcceptsAccessories to true, and makes
        /// ToMatchTeamRole leave GameModeTeamRoleId null.
        /// </summary>
        public bool CanEdit
        {
            get { return GetValue(c => c.CanEdit); }
            set { SetValue(c => c.CanEdit, value); }
        }

        /// <summary>
        /// Read only by ToMatchTeamRole, where it suppresses the link back to the game-mode role,
        /// and copied by Clone.
        /// </summary>
        public bool IsHalloweenRole
        {
            get { return GetValue(c => c.IsHalloweenRole); }
            set { SetValue(c => c.IsHalloweenRole, value); }
        }

        public GameModeType GameModeType
        {
            get { return GetValue(c => c.GameModeType); }
            set { SetValue(c => c.GameModeType, value); }
        }

        public WinningMode WinningMode
        {
            get { return GetValue(c => c.WinningMode); }
            set { SetValue(c => c.WinningMode, value); }
        }

        public GameModeCategory GameModeCategory
        {
            get
            {
                return GetValue(c => c.GameModeCategory);
            }
            set { SetValue(c => c.GameModeCategory, value); }
        }

        public HostDevicePlayerMode PlayerMode
        {
            get { return GetValue(c => c.PlayerMode); }
            set
            {
                // A mode that AvailableHostDevicePlayerModeCollection reports as not assignable
                // falls back to Normal instead of being stored.
                var adjustedValue = AvailableHostDevicePlayerModeCollection.CheckIsAssignable(value) ? value : HostDevicePlayerMode.Normal;
                SetValue(c => c.PlayerMode, adjustedValue);
            }
        }

        public RoleType RoleType
        {
            get { return GetValue(c => c.RoleType); }
            set { SetValue(c => c.RoleType, value); }
        }
        
        /// <summary>
        /// IsFull and WouldAdditionalDevicesExceedMaximumLimit compare against MaximumDevices
        /// directly and do not consult this flag.
        /// </summary>
        public bool HasUnlimitedDeviceSlots { get { return MaximumDevices <= 0; } }

        //
        // Summary:
        //     Gets a value indicating if the maximum number of host devices are assigned.
        //
        // Returns:
        //     true if the maximum number is assigned; otherwise, false
        public bool IsFull
        {
            // Recomputed on each read. Its change notification is raised only through the
            // MaximumDevices setter.
            get { return HostDevices.Count >= MaximumDevices; }
        }

        //
        // Summary:
        //     Gets a value indicating if no host devices are assigned.
        //
        // Returns:
        //     true if the role is empty; otherwise, false
        public bool IsEmpty
        {
            get { return HostDevices.Count == 0; }
        }

        public bool AcceptsRankedPlayers
        {
            get { return GetValue(c => c.AcceptsRankedPlayers); }
            set { SetValue(c => c.AcceptsRankedPlayers, value); }
        }

        /// <summary>
        /// Formats the display resource with the current role name.
        /// </summary>
        public string PlaceRoleDeviceHere
        {
            get { return string.Format(DisplayResources.PlaceRoleDeviceHere, Name); }
        }

        public bool CanDropSelectedHostDevices
        {
            get { return GetValue(c => c.CanDropSelectedHostDevices); }
            // ShowError and ShowLowBattery both read this flag, so they are named with it.
            set { SetValue(c => c.CanDropSelectedHostDevices, value, c => c.ShowError, c => c.ShowLowBattery); }
        }

        public bool HostDeviceSelectionsChanged
        {
            get { return GetValue(c => c.HostDeviceSelectionsChanged); }
            set { SetValue(c => c.HostDeviceSelectionsChanged, value); }
        }

        public bool AcceptsAccessories
        {
            get
            {
                // Always true when CanEdit is set. Otherwise it is false only when every
                // restriction holds: ranked players accepted, no Sword, Shield or MgTopad flag,
                // not MachineGunner, and not CommandCenter or Standard. For example, a
                // non-editable Player role allowing only Weapon gives false, while adding the
                // Sword flag gives true.
                return !(AcceptsRankedPlayers &&
                        !HostDeviceTypes.HasFlag(HostDeviceTypes.Sword) &&
                        !HostDeviceTypes.HasFlag(HostDeviceTypes.Shield) &&
                        !HostDeviceTypes.HasFlag(HostDeviceTypes.MgTopadUplink) &&
                        !HostDeviceTypes.HasFlag(HostDeviceTypes.MgTopadDownlink) &&
                        !IsAlamoGameAndMachineGunnerRole() && RoleType != RoleType.CommandCenter &&
                        RoleType != RoleType.Standard) || CanEdit;
            }
        }

        public TeamColor TeamColor
        {
            get { return GetValue(c => c.TeamColor); }
            // RoleColor and RoleBrush depend on the team color, so they are named with it.
            set { SetValue(c => c.TeamColor, value, c => c.RoleColor, c => c.RoleBrush); }
        }

        public Color RoleColor
        {
            get
            {
                // Roles in the standard player set use the team color. With no team color, they
                // use the color shared by most assigned devices, or a fixed neutral hex color when
                // there are none. All other roles get a fixed hex color. For example, devices
                // Blue, Red, Blue give Blue. A Red, Blue tie gives Red, because GroupBy keeps
                // first-seen order and the descending sort is stable.
                if (IsStandardPlayerRole && !IsSpecialPlayerRole) //For players only !
                    {
                        if (TeamColor != TeamColor.None)
                            return TeamColor.ToColor();
                        else if (HostDevices.Any())
                        {
                            return HostDevices.GroupBy(x => x.TeamColor)
                                .OrderByDescending(x => x.Count())
                                .First().Key.ToColor();
                        }
                        else
                            return (Color)ColorConverter.ConvertFromString("#E6E6E6");
                }
                else
                    return (Color)ColorConverter.ConvertFromString("#C1272D");
            }
        }

        public TeamColor RoleTeamColor
        {
            get
            {
                // Mirrors RoleColor with enum values, White for empty and Red for non-player
                // roles. RoleColor, RoleTeamColor and RoleBrush repeat the same branches and must
                // be changed together.
                if (IsStandardPlayerRole && !IsSpecialPlayerRole) //For players only !
                {
                    if (TeamColor != TeamColor.None)
                        return TeamColor;
                    else if (HostDevices.Any())
                    {
                        return HostDevices.GroupBy(x => x.TeamColor)
                            .OrderByDescending(x => x.Count())
                            .First().Key;
                    }
                    else
                        return TeamColor.White;
                }
                else
                    return TeamColor.Red;
            }
        }

        public Brush RoleBrush
        {
            get
            {
                // Same branches as RoleColor. A new SolidColorBrush is created on every read.
                if (IsStandardPlayerRole && !IsSpecialPlayerRole) //For players only !
                {
                    if (TeamColor != TeamColor.None)
                        return TeamColor.ToBrush();
                    else if (HostDevices.Any())
                    {
                        return HostDevices.GroupBy(x => x.TeamColor)
                            .OrderByDescending(x => x.Count())
                            .First().Key.ToBrush();
                    }
                    else
                        return new SolidColorBrush((Color)ColorConverter.ConvertFromString("#E6E6E6"));
                }
                else
                    return new SolidColorBrush((Color)ColorConverter.ConvertFromString("#C1272D"));
            }
        }

        public bool IsStandardPlayerRole
        {
            // Roles in neither this set nor the special set, such as MachineGunner, still fall
            // into the fixed-color branch of the color properties.
            get { return RoleType == RoleType.Player || RoleType == RoleType.Mentor || RoleType == RoleType.Cannon || RoleType == RoleType.Standard; }
        }

        public bool IsSpecialPlayerRole
        {
            get { return RoleType == RoleType.Enforcer || RoleType == RoleType.Weapon || RoleType == RoleType.Duty || RoleType == RoleType.BorgQueen || RoleType == RoleType.CommandCenter; }
        }

        /// <summary>
        /// The value itself is never changed here. OnHostDevicePropertyChanged raises its change
        /// notification as a signal whenever a device's Status changes.
        /// </summary>
        public bool HasDeviceStatusUpdate { get; set; }

        public Guid? GameModeTeamId { get; set; }

        public int DeviceErrorCount
        {
            // Counts over a snapshot list. Null entries count as having no error.
            get { return HostDevices.ToList().Count(x => x?.HasError ?? false); }
        }

        public bool ShowError
        {
            // Hidden while the current selection can be dropped here. ShowLowBattery yields to
            // this flag, so at most one indicator shows.
            get { return !CanDropSelectedHostDevices && DeviceErrorCount > 0; }
        }

        public string DeviceErrorMessage
        {
            get { return $"({DeviceErrorCount})"; }
        }

        public int DeviceLowBatteryCount
        {
            get
            {
                // A device counts once if it or any of its slave devices reports low battery.
                return HostDevices.ToList().Count(x => x != null && (x.HasLowBatterySlave || x.HasLowBattery));
            }
        }

        public bool ShowLowBattery
        {
            get { return !ShowError && DeviceLowBatteryCount > 0; }
        }

        public string DeviceLowBatteryMessage
        {
            get { return $"({DeviceLowBatteryCount})"; }
        }

        /// <summary>
        /// Get-only, so only the game-mode constructor sets it. The other constructors and Clone
        /// leave it false.
        /// </summary>
        private bool AutoFill { get; }

        public bool? IsSelected
        {
            get
            {
                // Tri-state for a header checkbox. An empty role gives false, all devices selected
                // gives true, none selected gives false, and a mix gives null. For example, two of
                // three selected gives null.
                if (!HostDevices.Any())
                {
                    return false;
                }
                else if (HostDevices.All(x => x.IsSelected))
                {
                    return true;
                }
                else if (HostDevices.All(x => !x.IsSelected))
                {
                    return false;
                }

                return null;
            }
            set
            {
                // A null from an indeterminate checkbox is ignored, and so is re-entry while the
                // loop below is running.
                if (value == null || _isChildNotification) return;

                _isChildNotification = true;

                // Each device raises its own IsSelected change, and the flag suppresses relaying
                // those. A single HostDeviceSelectionsChanged is raised after the loop instead.
                HostDevices.ForEach(x => x.IsSelected = (bool)value);

                OnPropertyChanged(c => c.HostDeviceSelectionsChanged);

                _isChildNotification = false;
            }
        }

        /// <summary>
        /// Roles whose allowed types include Sword or Shield cannot be deleted.
        /// </summary>
        public bool CanDeleteRole { get => !HostDeviceTypes.HasFlag(HostDeviceTypes.Sword) && !HostDeviceTypes.HasFlag(HostDeviceTypes.Shield); }

        /// <summary>
        /// Factory for the current match setup. Only the game-mode constructor and Clone set it,
        /// and it may return null.
        /// </summary>
        private Func<MatchSetupViewModel> ActiveMatchSetupViewModel { get; set; }

        /// <summary>
        /// Inverse of the plus-one mapping used when loading. Lives 0 gives -1 and Lives 3 gives 2.
        /// </summary>
        public short LivesToRespawns()
        {
            return Lives < 1 ? (short)-1 : (short)(Lives - 1);
        }

        /// <summary>
        /// Per-device notifications are turned off during the loop, and one color, brush and error
        /// notification is raised at the end.
        /// </summary>
        public void AddRange(IEnumerable<HostDeviceViewModel> hostDeviceViewModels)
        {
            foreach (var hostDeviceViewModel in hostDeviceViewModels)
                AddHostDevice(hostDeviceViewModel, false);

            NotifyRoleColorBrushAndErrorChanged();
        }

        public void AddHostDevice(HostDeviceViewModel hostDevice, bool notify = true)
        {
            // A device already in the role is ignored, so adding it twice neither re-subscribes
            // nor duplicates it.
            if (HostDevices.Contains(hostDevice))
                return;

            hostDevice.Role = this;
            hostDevice.PropertyChanged += OnHostDevicePropertyChanged;

            // Copies the connection status from the active setup's device with the same
            // ZigbeeAddress, so a device moved into this role keeps its live status.
            if (ActiveMatchSetupViewModel != null)
            {
                var activeMatchSetup = ActiveMatchSetupViewModel();
                var matchHostDevice = activeMatchSetup?.TeamHostDevices.FirstOrDefault(x => x.ZigbeeAddress == hostDevice.ZigbeeAddress);
                if (matchHostDevice != null)
                    hostDevice.DeviceConnectionStatus = hostDevice.DeviceConnectionStatus = matchHostDevice.DeviceConnectionStatus;
            }

            // Added only after Role, subscription and status are set up.
            HostDevices.Add(hostDevice);

            if (!notify)
                return;

            NotifyRoleColorBrushAndErrorChanged();
        }

        /// <summary>
        /// Adds the device with notifications on, then records the match host device id.
        /// </summary>
        public void AddMatchHostDevice(HostDeviceViewModel hostDevice, Guid matchHostDeviceId)
        {
            AddHostDevice(hostDevice);
            MatchHostDeviceId = matchHostDeviceId;
        }

        /// <summary>
        /// Does not check membership. The device is detached and unsubscribed even if this role
        /// never held it.
        /// </summary>
        public void RemoveHostDevice(HostDeviceViewModel hostDevice, bool notify = true)
        {
            hostDevice.RemoveFromRole();
            hostDevice.PropertyChanged -= OnHostDevicePropertyChanged;
            HostDevices.Remove(hostDevice);

            if (notify)
            {
                NotifyRoleColorBrushAndErrorChanged();
            }
        }
        
        /// <summary>
        /// Raises the color, brush and error-indicator notifications that membership changes
        /// affect.
        /// </summary>
        public void NotifyRoleColorBrushAndErrorChanged()
        {
            OnPropertyChanged(c => c.RoleColor);
            OnPropertyChanged(c => c.RoleBrush);
            FireErrorProperyChanged();   
        }

        /// <summary>
        /// Iterates over a snapshot because RemoveHostDevice changes HostDevices. Notifications are
        /// raised once for each removed device.
        /// </summary>
        public void ClearHostDevices()
        {
            foreach (var hostDevice in HostDevices.ToList())
            {
                RemoveHostDevice(hostDevice);
            }
        }

        public void UpdateDisplay(HostDeviceViewModel[] allSelectedHostDevices)
        {
            // Dropping is allowed only when the selection is not empty, fits under MaximumDevices,
            // matches this role, and contains none of this role's own devices. For example, with a
            // maximum of 4, three assigned and two selected, 5 > 4 gives false.
            CanDropSelectedHostDevices = allSelectedHostDevices.Any() &&
                                         !WouldAdditionalDevicesExceedMaximumLimit(allSelectedHostDevices.Length) &&
                                         AllHostDevicesAreMatch(allSelectedHostDevices) && !AnyDevicesInThisRole(allSelectedHostDevices);

            // When this role can accept the current selection, its own devices become
            // unselectable; otherwise they stay selectable.
            foreach (var hostDevice in HostDevices.ToList())
                hostDevice.SelectionEnabled = !CanDropSelectedHostDevices || !allSelectedHostDevices.Any();
        }

        public bool WouldAdditionalDevicesExceedMaximumLimit(int countSelectedDevices)
        {
            // A null collection counts as zero assigned devices.
            var assignedHostDevicesCount = HostDevices?.Count ?? 0;
            
            return assignedHostDevicesCount + countSelectedDevices > MaximumDevices;
        }

        public bool AllHostDevicesAreMatch(IEnumerable<HostDeviceViewModel> allSelectedHostDevices)
        {
            return allSelectedHostDevices.All(IsHostDeviceMatch);
        }

        private bool AnyDevicesInThisRole(IEnumerable<HostDeviceViewModel> allSelectedHostDevices)
        {
            return allSelectedHostDevices.Any(hostDeviceViewModel => HostDevices.Contains(hostDeviceViewModel));
        }
        
        /// <summary>
        /// A device matches when its type is a host device type, its host type is among the allowed
        /// flags, it is not an accessory or accessories are accepted, and it has no ranked player
        /// or ranked players are accepted.
        /// </summary>
        public bool IsHostDeviceMatch(HostDeviceViewModel hostDevice)
        {
            return hostDevice.DeviceType.IsHostDevice() &&
                   HostDeviceTypes.HasFlag(hostDevice.HostDeviceType) &&
                   (!hostDevice.IsAccessory || AcceptsAccessories) && 
                   (AcceptsRankedPlayers || !hostDevice.RankedPlayerId.HasValue);
        }
        
        /// <summary>
        /// Unlike ClearHostDevices, this leaves PropertyChanged handlers attached and does not
        /// raise error notifications. The collection is cleared in one step through ClearOnUi.
        /// </summary>
        public void ResetAssignments()
        {
            foreach (var hostDevice in HostDevices.ToList())
            {
                hostDevice.RemoveFromRole();
            }

            HostDevices.ClearOnUi();
            OnPropertyChanged(c => c.RoleBrush);
            OnPropertyChanged(c => c.RoleColor);
            OnPropertyChanged(c => c.IsSelected);
            OnPropertyChanged(c => c.HostDeviceSelectionsChanged);
        }
        
        public void SwapRoleHostDevices(GameModeTeamRoleViewModel role)
        {
            // The other role's devices are snapshotted before this role's devices move into it.
            // Without the snapshot, the second loop would move them straight back.
            var hostDevices = role.HostDevices.ToList();

            foreach (var hostDevice in HostDevices.ToList())
            {
                RemoveHostDevice(hostDevice);
                role.AddHostDevice(hostDevice);
            }

            foreach (var hostDevice in hostDevices)
            {
                role.RemoveHostDevice(hostDevice);
                AddHostDevice(hostDevice);
            }
        }

        /// <summary>
        /// Every device is updated first. For a BorgQueen role, slave NormalDamage is then doubled
        /// on each call, so calling twice multiplies it by four.
        /// </summary>
        public void UpdateDamage(bool friendlyFire)
        {
            foreach (var hostDevice in HostDevices)
            {
                hostDevice.UpdateDamage(friendlyFire, true);
            }

            if (RoleType == RoleType.BorgQueen)
                foreach (var slaveDevice in HostDevices.SelectMany(hostDeviceViewModel => hostDeviceViewModel.SlaveDevices))
                    slaveDevice.NormalDamage *= 2;
        }

        /// <summary>
        /// Set by UpdateHealth and never reset by this class.
        /// </summary>
        public bool IsBorgHealth { get; private set; }

        public void UpdateHealth(long startingHealth)
        {
            IsBorgHealth = true;

            // Caps large values before the narrowing cast. For example, 40000 becomes 32767, and
            // the Health setter then turns negatives into 0.
            if (startingHealth > short.MaxValue)
                startingHealth = short.MaxValue;

            Health = (short) startingHealth;
        }

        /// <summary>
        /// Not idempotent. Calling it twice attaches the handler twice, so each device change is
        /// relayed twice.
        /// </summary>
        public void AssignPropertyChanged()
        {
            foreach (var hostDevice in HostDevices)
                hostDevice.PropertyChanged += OnHostDevicePropertyChanged;
        }

        public void UnassignPropertyChanged()
        {
            foreach (var hostDevice in HostDevices)
                hostDevice.PropertyChanged -= OnHostDevicePropertyChanged;
        }

        public void UpdateRoleColor(TeamColor teamColor)
        {
            // Sets the team color and raises the brush and color notifications explicitly.
            TeamColor = teamColor;
            OnPropertyChanged(c => c.RoleBrush);
            OnPropertyChanged(c => c.RoleColor);
        }

        public GameModeTeamRoleViewModel Clone()
        {
            // Host devices are cloned and re-pointed at the new role below. The copies are not
            // subscribed; AssignPropertyChanged can do that.
            var hostDevices = HostDevices.Select(x => x.Clone()).ToList();

            // Values pass through their setters again, so clamping and the PlayerMode check run
            // again. AutoFill, MatchHostDeviceId, GameModeTeamId and AcceptsRankedPlayers are not
            // copied; the last one keeps its default of true.
            var roleViewModel = new GameModeTeamRoleViewModel
            {
                MaximumDevices = MaximumDevices, MinimumDevices = MinimumDevices,
                Name = Name, RoleType = RoleType, HostDevices = new ConcurrentObservableCollection<HostDeviceViewModel>(hostDevices),
                Id = Id, Lives = Lives, Ammo = Ammo, Health = Health, AutoRespawnDuration = AutoRespawnDuration, CanDropSelectedHostDevices = CanDropSelectedHostDevices,
                HostDeviceSelectionsChanged = HostDeviceSelectionsChanged, HostDeviceTypes = HostDeviceTypes, GameModeType = GameModeType, WinningMode = WinningMode,
                GameModeCategory= GameModeCategory, PlayerMode = PlayerMode, TeamColor = TeamColor, CanEdit = CanEdit, TeamNumber = TeamNumber, IsHalloweenRole = IsHalloweenRole,
                ActiveMatchSetupViewModel = ActiveMatchSetupViewModel
            };

            foreach (var hostDevice in hostDevices) hostDevice.Role = roleViewModel;

            return roleViewModel;
        }

        /// <summary>
        /// Builds the game-mode entity from the current values. Lives becomes respawns through
        /// LivesToRespawns.
        /// </summary>
        public GameModeTeamRole ToGameModeTeamRole(GameModeTeam gameModeTeam)
        {
            return new GameModeTeamRole
            {
                Id = Id,
                GameModeTeamId = GameModeTeamId,
                Name = Name,
                MinimumDevices = MinimumDevices,
                MaximumDevices = MaximumDevices,
                AutoFill = AutoFill,
                MaximumRespawns = LivesToRespawns(),
                HostDeviceTypes = HostDeviceTypes,
                Health = Health,
                AutoRespawnDuration = AutoRespawnDuration,
                Ammo = Ammo,
                PlayerMode = PlayerMode,
                RoleType = RoleType,
                GameModeTeam = gameModeTeam
            };
        }

        public MatchTeamRole ToMatchTeamRole()
        {
            // Copies the role settings, and each assigned device is converted with
            // ToMatchHostDevice.
            var matchTeamRole = new MatchTeamRole
            {
                Name = Name,
                MinimumDevices = MinimumDevices,
                MaximumDevices = MaximumDevices,
                AutoFill = AutoFill,
                MaximumRespawns = LivesToRespawns(),
                HostDeviceTypes = HostDeviceTypes,
                Health = Health,
                AutoRespawnDuration = AutoRespawnDuration,
                Ammo = Ammo,
                PlayerMode = PlayerMode,
                RoleType = RoleType,
                MatchHostDevices = new List<MatchHostDevice>(),
                GameModeTeamRoleId = CanEdit || IsHalloweenRole ? null : (Guid?)Id
            };

            matchTeamRole.MatchHostDevices.AddRange(HostDevices.Select(x => x.ToMatchHostDevice()).ToList());

            return matchTeamRole;
        }

        /// <summary>
        /// True only for the MachineGunner role type.
        /// </summary>
        private bool IsAlamoGameAndMachineGunnerRole()
        {
            bool isAlamoMGRole = RoleType == RoleType.MachineGunner;
            return isAlamoMGRole;
        }

        /// <summary>
        /// Relays device changes as role notifications. Selection changes are skipped while the
        /// IsSelected setter runs, Status changes signal HasDeviceStatusUpdate, and error or
        /// battery changes refresh the indicators.
        /// </summary>
        private void OnHostDevicePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == GetPropertyName<HostDeviceViewModel>(c => c.IsSelected) && !_isChildNotification)
            {
                OnPropertyChanged(c => c.IsSelected);
                OnPropertyChanged(c => c.HostDeviceSelectionsChanged);
            }

            if (e.PropertyName == GetPropertyName<HostDeviceViewModel>(c => c.Status))
            {
                OnPropertyChanged(c => c.HasDeviceStatusUpdate);
            }

            if (e.PropertyName == GetPropertyName<HostDeviceViewModel>(c => c.HasError) ||
                e.PropertyName == GetPropertyName<HostDeviceViewModel>(c => c.HasLowBattery) ||
                e.PropertyName == GetPropertyName<HostDeviceViewModel>(c => c.HasLowBatterySlave))
            {
                FireErrorProperyChanged();
            }
        }

        /// <summary>
        /// Raises every count, visibility and message property behind the error and low-battery
        /// indicators.
        /// </summary>
        private void FireErrorProperyChanged()
        {
            OnPropertyChanged(x => x.DeviceErrorCount);
            OnPropertyChanged(x => x.ShowError);
            OnPropertyChanged(x => x.DeviceErrorMessage);
            OnPropertyChanged(x => x.DeviceLowBatteryCount);
            OnPropertyChanged(x => x.ShowLowBattery);
            OnPropertyChanged(x => x.DeviceLowBatteryMessage);
        }

        public bool IsMatchValid()
        {
            // A minimum below 1 makes the role always valid, even when empty or over the maximum.
            if (MinimumDevices < 1)
                return true;
            
            // Otherwise the count must lie between the limits and at least one device, not every
            // device, must match the allowed types. For example, a minimum of 2, a maximum of 4
            // and three devices with one matching is valid.
            return HostDevices.Count >= MinimumDevices &&
                   HostDevices.Count <= MaximumDevices && 
                   HostDevices.Any(x => x.DeviceType.IsHostDevice() && HostDeviceTypes.HasFlag(x.HostDeviceType) && (!x.IsAccessory || AcceptsAccessories));
        }

        public void Update(GameModeTeamRole gameModeTeamRole)
        {
            // Uses the localized name when the lookup returns one and the raw name otherwise.
            // Lives becomes respawns plus one, and a null ammo value becomes DefaultAmmo.
            var displayResource = DynamicResourceManager.GetString(gameModeTeamRole.Name);
            Name = !string.IsNullOrEmpty(displayResource) ? displayResource : gameModeTeamRole.Name;
            Health = gameModeTeamRole.Health;
            Lives = (short)(gameModeTeamRole.MaximumRespawns + 1);
            Ammo = gameModeTeamRole.Ammo ?? DefaultAmmo;
        }
    }
}
