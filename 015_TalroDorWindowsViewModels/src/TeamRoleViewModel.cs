using TalroDor.Windows.ViewModels.Enums;
using TalroDor.Windows.ViewModels.Helpers;
using TalroDor.Windows.ViewModels.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;
using PelbeNo.Windows.Controls;
using PelbeNo.Windows.ViewModels;
using TalroDor.Common.Enums;
using TalroDor.Common.Interfaces;

namespace TalroDor.Windows.ViewModels
{
    public class TeamRoleViewModel : BaseViewModel<TeamRoleViewModel>, IGameModeTeamRole, ISwapTagObject
    {
        #region Constructors

        public TeamRoleViewModel(TeamViewModel team, IGameModeTeamRole role) : this(team)
        {
            Id = role.Id;
            Name = role.Name;
            MinimumDevices = role.MinimumDevices;
            MaximumDevices = role.MaximumDevices;
            AutoFill = role.AutoFill;
            HostDeviceTypes = role.HostDeviceTypes;
            Health = role.Health;
            AutoRespawnDuration = role.AutoRespawnDuration;
            MaximumRespawns = role.MaximumRespawns;
            // A null Ammo from the source is replaced with the default. It is not kept as null, so
            // AmmoStatDisplay still shows.
            Ammo = role.Ammo ?? DefaultAmmo;
            PlayerMode = role.PlayerMode;
            RoleType = role.RoleType;
        }

        public TeamRoleViewModel(TeamViewModel team, string name) : this(team)
        {
            Id = Guid.NewGuid();
            Name = name;

            MinimumDevices = 0;
            MaximumDevices = 1;
            AutoFill = false;
            HostDeviceTypes = HostDeviceTypes.All;
            Health = 1;
            AutoRespawnDuration = 0;
            // -1 means unlimited respawns.
            MaximumRespawns = -1;
            PlayerMode = HostDevicePlayerMode.Normal;
            RoleType = RoleType.LoneWolf;
        }

        /// <summary>
        /// Shared setup for both public constructors. Ammo starts at DefaultAmmo, so a role can
        /// rely on it even when the copied value is null.
        /// </summary>
        private TeamRoleViewModel(TeamViewModel team)
        {
            AcceptsRankedPlayers = true;
            Ammo = DefaultAmmo;

            Team = team;
            HostDevices = new ObservableCollection<HostDeviceViewModel>();
            HostDevices.CollectionChanged += HostDevicesOnCollectionChanged;
        }

        #endregion

        #region Properties

        #region TeamViewModel Team

        /// <summary>
        /// Sets and gets the Team property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public TeamViewModel Team
        {
            get
            {
                return GetValue<TeamViewModel>(c => c.Team);
            }

            set
            {
                SetValue(c => c.Team, value);
            }
        }

        #endregion

        #region ObservableCollection<HostDeviceViewModel> HostDevices

        /// <summary>
        /// Sets and gets the HostDevices property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public ObservableCollection<HostDeviceViewModel> HostDevices
        {
            get
            {
                return GetValue<ObservableCollection<HostDeviceViewModel>>(c => c.HostDevices);
            }

            set
            {
                SetValue(c => c.HostDevices, value);
            }
        }

        #endregion

        #region IEnumerable<IArmoryDevice> ArmoryDevices

        /// <summary>
        /// Sets and gets the ArmoryDevices property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public IEnumerable<IArmoryDevice> ArmoryDevices
        {
            get
            {
                return GetValue<IEnumerable<IArmoryDevice>>(c => c.ArmoryDevices);
            }

            set
            {
                SetValue(c => c.ArmoryDevices, value);
            }
        }

        #endregion

        #region string NameDisplay

        /// <summary>
        /// Sets and gets the NameDisplay property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string NameDisplay
        {
            get
            {
                // The count is added to the title only when devices are present, and a different
                // format is used once the role is full.
                if (HostDevices != null && HostDevices.Any())
                {
                    return String.Format(IsFull ? DisplayResources.TeamTitleFullFormat : DisplayResources.TeamTitleFormat, Name, HostDevices.Count());
                }

                return Name;
            }
        }

        #endregion

        #region bool HasUnlimitedDeviceSlots

        /// <summary>
        /// Sets and gets the HasUnlimitedDeviceSlots property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// This property's value is determined by the readonly property below.
        public bool HasUnlimitedDeviceSlots
        {
            get
            {
                // A maximum of 0 or less means there is no device limit.
                return MaximumDevices <= 0;
            }
        }

        #endregion

        #region bool DisplayPredatorStats

        /// <summary>
        /// Sets and gets the DisplayPredatorStats property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// This property's value is determined by the readonly property below.
        public bool DisplayPredatorStats
        {
            get
            {
                if (HostDeviceTypes.HasFlag(HostDeviceTypes.PredatorGun) || HostDeviceTypes.HasFlag(HostDeviceTypes.HeroBlast))
                {
                    // An empty role that allows these types still shows the predator stats, so the
                    // ammo setting can be seen before any device is assigned.
                    if (!IsEmpty)
                    {
                        return HostDevices.Any(x => x.DeviceType == DeviceType.Sfa || x.DeviceType == DeviceType.Predator);
                    }

                    return true; //if empty, be optimistic
                }

                return false;
            }
        }

        #endregion

        #region string HealthDisplay

        /// <summary>
        /// Sets and gets the HealthDisplay property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// This property's value is determined by the readonly property below.
        public string HealthDisplay
        {
            get
            {
                // Health is never below 0 because the setter clamps it, so 0 is shown as
                // unlimited.
                if (Health > 0)
                {
                    return Health.ToString(CultureInfo.InvariantCulture);
                }

                return InfinitySymbol;
            }
        }

        #endregion

        #region string HealthStatDisplay

        /// <summary>
        /// Sets and gets the HealthStatDisplay property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// This property's value is determined by the readonly property below.
        public string HealthStatDisplay
        {
            get
            {
                return String.Format(DisplayResources.HealthStat, HealthDisplay);
            }
        }

        #endregion

        #region string AutoRespawnDurationDisplay

        /// <summary>
        /// Sets and gets the AutoRespawnDurationDisplay property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// This property's value is determined by the readonly property below.
        public string AutoRespawnDurationDisplay
        {
            get
            {
                if (AutoRespawnDuration > 0)
                {
                    return String.Format(DisplayResources.RespawnTimeDisplay, AutoRespawnDuration);
                }

                return "--";
            }
        }

        #endregion

        #region string AutoRespawnDurationStatDisplay

        /// <summary>
        /// Sets and gets the AutoRespawnDurationStatDisplay property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// This property's value is determined by the readonly property below.
        public string AutoRespawnDurationStatDisplay
        {
            get
            {
                // Returns null when there is no auto respawn, so StatDisplaySummary leaves the
                // entry out.
                if (AutoRespawnDuration <= 0) return null;

                return String.Format(DisplayResources.AutoRespawnStat, AutoRespawnDurationDisplay);
            }
        }

        #endregion

        #region string MaximumRespawnsDisplay

        /// <summary>
        /// Sets and gets the MaximumRespawnsDisplay property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// This property's value is determined by the readonly property below.
        public string MaximumRespawnsDisplay
        {
            get
            {
                switch (MaximumRespawns)
                {
                    // Both -1 and short.MaxValue stand for unlimited respawns.
                    case -1: //no break
                    case short.MaxValue:
                        return InfinitySymbol;

                    case 0:
                        return "--";

                }

                return MaximumRespawns.ToString(CultureInfo.InvariantCulture);
            }
        }

        #endregion

        #region string MaximumRespawnsStatDisplay

        /// <summary>
        /// Sets and gets the MaximumRespawnsStatDisplay property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// This property's value is determined by the readonly property below.
        public string MaximumRespawnsStatDisplay
        {
            get
            {
                // Lives are respawns plus one, so 2 respawns show as 3 lives. Any negative value
                // shows as unlimited.
                return String.Format(DisplayResources.LivesStat, MaximumRespawns < 0 ? InfinitySymbol : ((MaximumRespawns + 1).ToString(CultureInfo.InvariantCulture)));
            }
        }

        #endregion

        #region string LivesDisplay

        /// <summary>
        /// Sets and gets the LivesDisplay property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// This property's value is determined by the readonly property below.
        public string LivesDisplay
        {
            get
            {
                switch (MaximumRespawns)
                {
                    case -1: //no break
                    case short.MaxValue:
                        return InfinitySymbol;

                    default:
                        // 0 respawns shows as 1 life.
                        return (MaximumRespawns + 1).ToString(CultureInfo.InvariantCulture);

                }
            }
        }

        #endregion

        #region short AmmoValue

        /// <summary>
        /// Sets and gets the AmmoValue property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// This property's value is determined by the readonly property below.
        public short AmmoValue => Ammo ?? 0;

        #endregion

        #region string AmmoDisplay

        /// <summary>
        /// Sets and gets the AmmoDisplay property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// This property's value is determined by the readonly property below.
        public string AmmoDisplay
        {
            get
            {
                // An ammo of 0 or null is shown as unlimited.
                return AmmoValue == 0 ? InfinitySymbol : Ammo.ToString();
            }
        }

        #endregion

        #region string AmmoStatDisplay

        /// <summary>
        /// Sets and gets the AmmoStatDisplay property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// This property's value is determined by the readonly property below.
        public string AmmoStatDisplay
        {
            get
            {
                // A null Ammo leaves the ammo entry out of the summary.
                if (Ammo == null) return null;

                return String.Format(DisplayResources.AmmoStat, AmmoDisplay);
            }
        }

        #endregion

        #region string PlayerModeDisplay

        /// <summary>
        /// Sets and gets the PlayerModeDisplay property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// This property's value is determined by the readonly property below.
        public string PlayerModeDisplay
        {
            get
            {
                switch (PlayerMode)
                {
                    case HostDevicePlayerMode.Normal:
                        return DisplayResources.Normal;

                    case HostDevicePlayerMode.Zombie:
                        return DisplayResources.Zombie;

                    case HostDevicePlayerMode.MedicHealAll:
                        return DisplayResources.MedicHealAll;

                    case HostDevicePlayerMode.MedicHealTeam:
                        return DisplayResources.MedicHealTeam;

                    case HostDevicePlayerMode.MedicRespawnAll:
                        return DisplayResources.MedicRespawnAll;

                    case HostDevicePlayerMode.MedicRespawnTeam:
                        return DisplayResources.MedicRespawnTeam;

                    case HostDevicePlayerMode.MedicGunHealAll:
                        return DisplayResources.MedicGunHealAll;

                    case HostDevicePlayerMode.MedicGunHealTeam:
                        return DisplayResources.MedicGunHealTeam;

                    default:
                        // Any player mode not listed here throws, so a new mode needs a case added
                        // here.
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        #endregion

        #region string StatDisplaySummary

        /// <summary>
        /// Sets and gets the StatDisplaySummary property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// This property's value is determined by the readonly property below.
        public string StatDisplaySummary
        {
            get
            {
                // Order of the summary: health, lives, respawn time, ammo (only with predator
                // stats), then player mode. Entries that are null are skipped, and the rest are
                // joined with " | ".
                var texts = new List<string>();

                texts.AddIfNotNull(HealthStatDisplay);

                texts.AddIfNotNull(MaximumRespawnsStatDisplay);

                texts.AddIfNotNull(AutoRespawnDurationStatDisplay);

                if (DisplayPredatorStats)
                    texts.AddIfNotNull(AmmoStatDisplay);

                texts.AddIfNotNull(PlayerModeDisplay);

                return String.Join(" | ", texts);
            }
        }

        #endregion

        #region bool IsFull

        /// <summary>
        /// Sets and gets the IsFull property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// This property's value is determined by the readonly property below.
        public bool IsFull
        {
            get
            {
                // With no limit (MaximumDevices of 0 or less) the count is always at least the
                // maximum, so an unlimited role reports as full here.
                return HostDevices.Count >= MaximumDevices;
            }
        }

        #endregion

        #region bool IsEmpty

        /// <summary>
        /// Sets and gets the IsEmpty property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// This property's value is determined by the readonly property below.
        public bool IsEmpty
        {
            get
            {
                return HostDevices.Count == 0;
            }
        }

        #endregion

        #region bool AcceptsRankedPlayers

        /// <summary>
        /// Sets and gets the AcceptsRankedPlayers property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// This property's value is determined by the readonly property below.
        public bool AcceptsRankedPlayers
        {
            get
            {
                return GetValue<bool>(c => c.AcceptsRankedPlayers);
            }

            set
            {
                SetValue(c => c.AcceptsRankedPlayers, value);
            }
        }

        #endregion

        #region bool AcceptsAccessories

        /// <summary>
        /// Sets and gets the AcceptsAccessories property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// This property's value is determined by the readonly property below.
        public bool AcceptsAccessories =>
                !AcceptsRankedPlayers
            ||  HostDeviceTypes.HasFlag(HostDeviceTypes.Bell)
            ||  HostDeviceTypes.HasFlag(HostDeviceTypes.DominationBox)
            ||  IsAlamoGameAndMachineGunnerRole();

        #endregion

        #endregion

        #region IGameModeTeamRole Members

        public Guid? GameModeTeamId => Team.Id;

        #region Guid Id

        /// <summary>
        /// Sets and gets the Id property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public Guid Id
        {
            get
            {
                return GetValue<Guid>(c => c.Id);
            }

            set
            {
                SetValue(c => c.Id, value);
            }
        }

        #endregion

        #region string Name

        /// <summary>
        /// Sets and gets the Name property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string Name
        {
            get
            {
                return GetValue<string>(c => c.Name);
            }

            set
            {
                SetValue(c => c.Name, value, c => c.NameDisplay);
            }
        }

        #endregion

        #region short MinimumDevices

        /// <summary>
        /// Sets and gets the MinimumDevices property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public short MinimumDevices
        {
            get
            {
                return GetValue<short>(c => c.MinimumDevices);
            }

            set
            {
                SetValue(c => c.MinimumDevices, value);
            }
        }

        #endregion

        #region short MaximumDevices

        /// <summary>
        /// Sets and gets the MaximumDevices property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public short MaximumDevices
        {
            get
            {
                return GetValue<short>(c => c.MaximumDevices);
            }

            set
            {
                SetValue(c => c.MaximumDevices, value, c => c.IsFull);
            }
        }

        #endregion

        #region bool AutoFill

        /// <summary>
        /// Sets and gets the AutoFill property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public bool AutoFill
        {
            get
            {
                return GetValue<bool>(c => c.AutoFill);
            }

            set
            {
                SetValue(c => c.AutoFill, value);
            }
        }

        #endregion

        #region HostDeviceTypes HostDeviceTypes

        /// <summary>
        /// Sets and gets the HostDeviceTypes property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public HostDeviceTypes HostDeviceTypes
        {
            get
            {
                return GetValue<HostDeviceTypes>(c => c.HostDeviceTypes);
            }

            set
            {
                SetValue(c => c.HostDeviceTypes, value, c => c.DisplayPredatorStats, n => n.AcceptsAccessories);
            }
        }

        #endregion

        #region short Health

        /// <summary>
        /// Sets and gets the Health property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public short Health
        {
            get
            {
                return GetValue<short>(c => c.Health);
            }

            set
            {
                // Health is clamped to 0 or more, and each display text that depends on it is
                // refreshed.
                SetValue(c => c.Health, Math.Max((short)0, value),
                    c => c.HealthDisplay, x => x.HealthStatDisplay, y => y.StatDisplaySummary);
            }
        }

        #endregion

        #region short AutoRespawnDuration

        /// <summary>
        /// Sets and gets the AutoRespawnDuration property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public short AutoRespawnDuration
        {
            get
            {
                return GetValue<short>(c => c.AutoRespawnDuration);
            }

            set
            {
                SetValue(c => c.AutoRespawnDuration, value,
                    c => c.AutoRespawnDurationDisplay, x => x.AutoRespawnDurationStatDisplay, y => y.StatDisplaySummary);
            }
        }

        #endregion

        #region short MaximumRespawns

        /// <summary>
        /// Sets and gets the MaximumRespawns property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public short MaximumRespawns
        {
            get
            {
                return GetValue<short>(c => c.MaximumRespawns);
            }

            set
            {
                // Anything below -1 is stored as -1, meaning unlimited.
                SetValue(c => c.MaximumRespawns, Math.Max((short)-1, value), 
                    c => c.MaximumRespawnsDisplay, x => x.MaximumRespawnsStatDisplay, y => y.StatDisplaySummary, z => z.LivesDisplay);
            }
        }

        #endregion

        #region short? Ammo

        /// <summary>
        /// Sets and gets the Ammo property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public short? Ammo
        {
            get
            {
                return GetValue<short?>(c => c.Ammo);
            }

            set
            {
                SetValue(c => c.Ammo, value,
                    c => c.AmmoValue, n => n.AmmoDisplay, x => x.AmmoStatDisplay, y => y.StatDisplaySummary);
            }
        }

        #endregion

        #region HostDevicePlayerMode PlayerMode

        /// <summary>
        /// Sets and gets the PlayerMode property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public HostDevicePlayerMode PlayerMode
        {
            get
            {
                return GetValue<HostDevicePlayerMode>(c => c.PlayerMode);
            }

            set
            {
                // A mode that cannot be assigned falls back to Normal.
                var checkedValue = AvailableHostDevicePlayerModeCollection.CheckIsAssignable(value) ? value : HostDevicePlayerMode.Normal;

                SetValue(c => c.PlayerMode, checkedValue, c => c.StatDisplaySummary, n => n.PlayerModeDisplay);
            }
        }

        #endregion

        #region RoleType RoleType

        /// <summary>
        /// Sets and gets the RoleType property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public RoleType RoleType
        {
            get
            {
                return GetValue<RoleType>(c => c.RoleType);
            }

            set
            {
                SetValue(c => c.RoleType, value);
            }
        }

        #endregion

        #endregion

        #region Methods

        public bool CanSwap(ISwapTagObject swapWith)
        {
            #region Team

            // A role cannot be swapped with a whole team.
            var swapWithIsTeam = (swapWith is TeamViewModel);

            if (swapWithIsTeam)
            {
                return false;
            }

            #endregion
            #region TeamRole

            var swapWithIsTeamRole = swapWith is TeamRoleViewModel;

            if (swapWithIsTeamRole)
            {
                var swapWithTeamRole = (TeamRoleViewModel)swapWith;

                // Swapping two empty roles is refused, since there would be nothing to move.
                if (swapWithTeamRole.HostDevices.Any() || HostDevices.Any())
                {
                    //NOTE: only decrease enforced against role devices, since another role-dependent constraint
                    //      will prevent too many devices from being added from the other direction

                    var doesNotExceedMax =
                            swapWithTeamRole.HostDevices.Count <= MaximumDevices;

                    // Each side's devices must match the other role's type, ranked-player and
                    // accessory rules. Only this role's maximum is checked here; the other
                    // direction is limited by IsFull once the devices are added one by one.
                    return doesNotExceedMax && swapWithTeamRole.HostDevices.All(IsHostDeviceMatch) && HostDevices.All(swapWithTeamRole.IsHostDeviceMatch);
                }

                return false;
            }

            #endregion
            #region HostDevice

            var swapWithIsDevice = swapWith is HostDeviceViewModel;

            if (swapWithIsDevice)
            {
                var swapWithDevice = (HostDeviceViewModel)swapWith;

                // A device that is already in this role is refused, so dropping it back onto its
                // own role does nothing.
                var canSwap =
                         !IsFull
                    &&   IsHostDeviceMatch(swapWithDevice)
                    &&  !ReferenceEquals(swapWithDevice.Role, this);

                return canSwap;
            }

            #endregion
            #region HostDeviceGroup

            var swapWithIsGroup = swapWith is HostDeviceGroupViewModel;

            if (swapWithIsGroup)
            {
                var canSwap =
                        !IsFull
                    &&  ((HostDeviceGroupViewModel)swapWith).HostDevices.Any(x => !x.HasRole && IsHostDeviceMatch(x));

                return canSwap;
            }

            #endregion
            #region MatchSetupPage

            var swapWithIsMatchSetupPage = swapWith is MatchSetupPageViewModel;

            if (swapWithIsMatchSetupPage)
            {
                // Dropping a role onto the match setup page clears it, so this is only allowed
                // when the role holds devices.
                var canSwap = !IsEmpty;

                return canSwap;
            }

            #endregion

            return false;
        }

        /// <summary>
        /// Swapping keeps going only while single devices are being added and there is still room.
        /// With no maximum, IsFull stays false, so the repeat depends only on what the last item
        /// was.
        /// </summary>
        public bool ShouldContinueSwapping(ISwapTagObject lastSwapWith)
        {
            return !IsFull && lastSwapWith is HostDeviceViewModel;
        }

        /// <summary>
        /// These derived values depend on the device list, so they are raised whenever it changes.
        /// </summary>
        private void HostDevicesOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            OnPropertyChanged(c => c.NameDisplay);
            OnPropertyChanged(c => c.IsFull);
            OnPropertyChanged(c => c.IsEmpty);
            OnPropertyChanged(c => c.StatDisplaySummary);
        }

        #region Swap

        /// <summary>
        /// Swap moves every device of both roles across. Both lists are copied before any device is
        /// removed, because RemoveFromRole changes HostDevices while the loops run. Both roles are
        /// emptied first, so each one's IsFull and match checks look at an empty role rather than
        /// at its old devices.
        /// </summary>
        public void Swap(TeamRoleViewModel swapWith)
        {
            var otherHostDevices = swapWith.HostDevices.ToList();
            var hostDevices = HostDevices.ToList();

            foreach (var hostDevice in hostDevices)
            {
                hostDevice.RemoveFromRole();
            }

            foreach (var otherHostDevice in otherHostDevices)
            {
                otherHostDevice.RemoveFromRole();
            }

            foreach (var hostDevice in hostDevices)
            {
                // The move goes through Swap(HostDeviceViewModel), which checks CanSwap. A device
                // the other role will not take stays without a role. The null Role check below
                // then calls RemoveFromRole on it again, so it ends up unassigned instead of lost.
                swapWith.Swap(hostDevice);

                if (hostDevice.Role == null)
                {
                    hostDevice.RemoveFromRole();
                }
            }

            foreach (var otherHostDevice in otherHostDevices)
            {
                this.Swap(otherHostDevice);

                if (otherHostDevice.Role == null)
                {
                    otherHostDevice.RemoveFromRole();
                }
            }
        }

        /// <summary>
        /// The device is removed from its current role first, so it is never listed in two roles at
        /// once.
        /// </summary>
        public void Swap(HostDeviceViewModel swapWith, int? preferredIndex = null)
        {
            if (CanSwap(swapWith))
            {
                swapWith.RemoveFromRole();

                AddHostDevice(swapWith, preferredIndex);
            }
        }

        public void Swap(MatchSetupPageViewModel swapWith)
        {
            var hostDevices = HostDevices.ToList();

            foreach (var hostDevice in hostDevices)
            {
                hostDevice.RemoveFromRole();
            }
        }

        public void Swap(HostDeviceGroupViewModel swapWith)
        {
            // Only devices shown as unassigned are offered. Each one still goes through CanSwap,
            // so this stops adding once the role is full.
            foreach (var hostDevice in swapWith.HostDevices.Where(x => x.ShowInUnassigned))
            {
                this.Swap(hostDevice);
            }
        }

        #endregion

        /// <summary>
        /// Role is set before the device is added. Handlers of CollectionChanged and the Alamo
        /// check below already see the device's new role.
        /// </summary>
        public void AddHostDevice(HostDeviceViewModel hostDevice, int? preferredIndex = null)
        {
            hostDevice.Role = this;

            // preferredIndex is used only when it points inside the list. Any other value, or
            // null, appends. For example, with 2 devices an index of 1 inserts in the middle, and
            // an index of 2 appends.
            if (preferredIndex != null && HostDevices.Count > preferredIndex)
            {
                HostDevices.Insert((int)preferredIndex, hostDevice);
            } else
            {
                HostDevices.Add(hostDevice);
            }

            // Runs on every add, because in the Alamo game either device of the machine-gunner
            // pair may arrive first.
            if (CanExecuteAlamoOverride())
            {
                ExecuteAlamoOverride();
            }
        }

        private bool CanExecuteAlamoOverride()
        {
            var shouldExecuteAlamoOverride =
                (IsAlamoGameAndMachineGunnerRole() && BothDevicesLoaded());
            return shouldExecuteAlamoOverride;
        }

        /// <summary>
        /// The player device is set to Ignore, and its player name and ranked id are copied onto
        /// the machine gun accessory. The first non-accessory device and the first accessory found
        /// are used.
        /// </summary>
        private void ExecuteAlamoOverride()
        {
            var playerViewModel = GetPlayerHostDeviceViewModel();
            var machineGunViewModel = GetMachineGunHostDeviceViewModel();

            playerViewModel.Ignore = true;
            machineGunViewModel.PlayerName = playerViewModel.PlayerName;
            machineGunViewModel.RankedPlayerId = playerViewModel.RankedPlayerId;
        }

        private bool BothDevicesLoaded()
        {
            //NOTE: don't know which device will be loaded first.
            var playerViewModel = GetPlayerHostDeviceViewModel();
            var machineGunViewModel = GetMachineGunHostDeviceViewModel();

            var bothDevicesLoaded = playerViewModel != null && machineGunViewModel != null;
            return bothDevicesLoaded;
        }

        private HostDeviceViewModel GetMachineGunHostDeviceViewModel()
        {
            var machineGunViewModel = HostDevices.FirstOrDefault(x => x.IsAccessory);
            return machineGunViewModel;
        }

        private HostDeviceViewModel GetPlayerHostDeviceViewModel()
        {
            var playerViewModel = HostDevices.FirstOrDefault(x => !x.IsAccessory);
            return playerViewModel;
        }

        /// <summary>
        /// Team and Team.GameMode must be set, since nothing here checks them for null.
        /// </summary>
        private bool IsAlamoGameAndMachineGunnerRole()
        {
            var isAlamoGameRole = Team.GameMode.Type == GameModeType.Alamo
                                  && RoleType == RoleType.MachineGunner;
            return isAlamoGameRole;
        }

        /// <summary>
        /// A device matches when its type is in this role's flags. A ranked player device also
        /// needs a role that accepts ranked players. An accessory needs AcceptsAccessories.
        /// </summary>
        public bool IsHostDeviceMatch(HostDeviceViewModel hostDevice)
        {
            if (HostDeviceTypes.HasFlag(hostDevice.HostDeviceType))
            {
                if (AcceptsRankedPlayers || !hostDevice.RankedPlayerId.HasValue)
                {
                    return !hostDevice.IsAccessory || AcceptsAccessories;
                }
            }

            return false;
        }

        /// <summary>
        /// Copies only the game settings, not the devices or the limits. Each value passes through
        /// its setter's clamping.
        /// </summary>
        public void UpdateDetails(TeamRoleViewModel role)
        {
            Health = role.Health;
            AutoRespawnDuration = role.AutoRespawnDuration;
            MaximumRespawns = role.MaximumRespawns;
            Ammo = role.Ammo;
            UpdatePlayerMode(role.PlayerMode);
        }

        private void UpdatePlayerMode(HostDevicePlayerMode hostDevicePlayerMode)
        {
            // The requested mode is kept only if at least one device here supports it. An empty
            // role always falls back to Normal.
            if (!HostDevices.Any(x => AvailableHostDevicePlayerModeCollection.ForDeviceType(x.DeviceType).Select(n => n.Value).Contains(hostDevicePlayerMode))) hostDevicePlayerMode = HostDevicePlayerMode.Normal;
            PlayerMode = hostDevicePlayerMode;
        }

        public void UpdateDamage(bool friendlyFire)
        {
            foreach (var hostDevice in HostDevices)
            {
                hostDevice.UpdateDamage(friendlyFire);
            }
        }
        #endregion

        public void UpdateHealth(long startingHealth)
        {
            // Values above short.MaxValue are capped at 32767. Negative values are passed on, and
            // the Health setter turns them into 0.
            if (startingHealth > short.MaxValue) startingHealth = short.MaxValue;
            Health = (short)startingHealth;
        }

        #region Constants
        private const string InfinitySymbol = "∞";
        private const int DefaultAmmo = 100;
        #endregion

    }
}
