/*
 * Builds the match-time form of one game-mode team role. The constructor copies the role's
 * settings and, when asked, wraps each of the role's host devices in a MatchHostDeviceViewModel,
 * ordered by player name. Per-role statistics are worked out on every read by folding over the
 * device collection. A change to a device-level property is turned into a change notice for the
 * matching role total. Add, Remove and Clear edit the collection and announce it, and
 * ToMatchTeamRole copies the settings and the converted devices into a MatchTeamRole data object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using TalroDor.Common.Interfaces;
using TalroDor.Data;
using TalroDor.Desktop.ViewModels.Interfaces;
using IMatchHostDevice = TalroDor.Common.Interfaces.IMatchHostDevice;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Windows.Collections;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
    public class MatchTeamRoleViewModel : BaseViewModel<MatchTeamRoleViewModel>, IMatchTeamRole
    {

    #region Constructors

        public MatchTeamRoleViewModel(GameModeTeamRoleViewModel role, MatchTeamViewModel team, bool includeHostDevices)
        {
            Name = role.Name;
            GameModeTeamRoleId = role.Id;

            MinimumDevices = role.MinimumDevices;
            MaximumDevices = role.MaximumDevices;

            HostDeviceTypes = role.HostDeviceTypes;

            Health = role.Health;
            AutoRespawnDuration = role.AutoRespawnDuration;
            // MaximumRespawns takes the result of the role's LivesToRespawns call rather than a
            // field of the same name.
            MaximumRespawns = role.LivesToRespawns();
            Ammo = role.Ammo;
            PlayerMode = role.PlayerMode;
            RoleType = role.RoleType;
            CanEdit = role.CanEdit;
            IsHalloweenRole = role.IsHalloweenRole;

            MatchHostDevices = new ConcurrentObservableCollection<MatchHostDeviceViewModel>();
            // With includeHostDevices false the collection stays empty, and the loop below
            // subscribes to nothing.
            if (includeHostDevices)
            {
                MatchHostDevices.AddRange(role.HostDevices.Select(x => new MatchHostDeviceViewModel(x, team, role.GameModeType, role.WinningMode)).OrderBy(x => x.PlayerName));
            }

            // Each device present at this point gets DeviceOnPropertyChanged attached, which keeps
            // the change notices for the role totals in step with the per-device statistics.
            foreach (var matchHostDeviceViewModel in MatchHostDevices)
            {
                matchHostDeviceViewModel.PropertyChanged += DeviceOnPropertyChanged;
            }
        }

    #endregion

    #region Method Implementations

        public ConcurrentObservableCollection<MatchHostDeviceViewModel> MatchHostDevices
        {
            get { return GetValue(c => c.MatchHostDevices); }
            set { SetValue(c => c.MatchHostDevices, value); }
        }

        public string Name
        {
            get { return GetValue(c => c.Name); }
            set { SetValue(c => c.Name, value); }
        }

        public Guid GameModeTeamRoleId
        {
            get { return GetValue(c => c.GameModeTeamRoleId); }
            set { SetValue(c => c.GameModeTeamRoleId, value); }
        }

        public short MinimumDevices
        {
            get { return GetValue(c => c.MinimumDevices); }
            set { SetValue(c => c.MinimumDevices, value); }
        }

        public short MaximumDevices
        {
            get { return GetValue(c => c.MaximumDevices); }
            set { SetValue(c => c.MaximumDevices, value); }
        }

        public HostDeviceTypes HostDeviceTypes
        {
            get { return GetValue(c => c.HostDeviceTypes); }
            set { SetValue(c => c.HostDeviceTypes, value); }
        }

        public short Health
        {
            get { return GetValue(c => c.Health); }
            // Negative values are clamped, so setting -5 stores 0 while setting 12 stores 12.
            set { SetValue(c => c.Health, (short)Math.Max((short)0, value)); }
        }

        public short AutoRespawnDuration
        {
            get { return GetValue(c => c.AutoRespawnDuration); }
            set { SetValue(c => c.AutoRespawnDuration, value); }
        }

        public short MaximumRespawns
        {
            get { return GetValue(c => c.MaximumRespawns); }
            set { SetValue(c => c.MaximumRespawns, value); }
        }

        public short? Ammo
        {
            get { return GetValue(c => c.Ammo); }
            set { SetValue(c => c.Ammo, value); }
        }

        public bool CanEdit
        {
            get { return GetValue(c => c.CanEdit); }
            set { SetValue(c => c.CanEdit, value); }
        }

        public HostDevicePlayerMode PlayerMode
        {
            get { return GetValue(c => c.PlayerMode); }
            set { SetValue(c => c.PlayerMode, value); }
        }

        public RoleType RoleType
        {
            get { return GetValue(c => c.RoleType); }
            set { SetValue(c => c.RoleType, value); }
        }

        public GameModeType GameModeType
        {
            get { return GetValue(c => c.GameModeType); }
            set { SetValue(c => c.GameModeType, value); }
        }

        /// <summary>
        /// Sums Kills across the devices starting from 0, so devices with 3 and 5 kills give 8 and
        /// a role with no devices gives 0; the sibling totals below work the same way.
        /// </summary>
        public int RoleKills { get { return MatchHostDevices.Aggregate(0, (current, x) => current + x.Kills); } }
    
        public int RoleTimesKilled { get { return MatchHostDevices.Aggregate(0, (current, x) => current + x.TimesKilled); } }
    
        public int RoleTimesHit { get { return MatchHostDevices.Aggregate(0, (current, x) => current + x.TimesHit); } }
    
        public int RoleTimesRevived { get { return MatchHostDevices.Aggregate(0, (current, x) => current + x.TimesRevived); } }

        public int RoleTimesHealed { get { return MatchHostDevices.Aggregate(0, (current, x) => current + x.TimesHealed); } }

        /// <summary>
        /// Counts devices rather than summing a number: three devices with only one carrying a flag
        /// give 1.
        /// </summary>
        public int RoleCarryingFlags { get { return MatchHostDevices.Aggregate(0, (current, x) => current + (x.IsCarryingFlag ? 1 : 0)); } }

        public int RoleReconCaptures { get { return MatchHostDevices.Aggregate(0, (current, x) => current + x.ShotsHitReconCaptures); } }

        public double RoleSniperRating
        {
            get
            {
                // Enumerable.Average throws InvalidOperationException on an empty sequence, so
                // this needs at least one device; two devices rated 60 and 85 give 72.5.
                var sniperRating = MatchHostDevices.Average(x => x.SniperRating);
                return sniperRating;
            } 
        }

        public string RoleSniperRatingDisplay
        {
            get
            {
                // F0 rounds to a whole number with no decimal part, so 72.6 shows as 73 and 72.4
                // shows as 72.
                var sniperRating = RoleSniperRating.ToString("F0");
                return sniperRating;
            }
        }

        public bool IsHalloweenRole
        {
            get { return GetValue(c => c.IsHalloweenRole); }
            set { SetValue(c => c.IsHalloweenRole, value); }
        }

        /// <summary>
        /// True as soon as any one device has a bonus score, and false for a role with no devices.
        /// </summary>
        public bool AnyHasBonusScore { get { return MatchHostDevices.Any(x => x.HasBonusScore); } }

        #region AddMatchHostDevice

        public void AddMatchHostDevice(MatchHostDeviceViewModel matchHostDeviceViewModel)
        {
            // Raising a notice for the MatchHostDevices property itself, on top of the
            // collection's own change event, makes bindings that read the property as a whole
            // evaluate it again.
            MatchHostDevices.Add(matchHostDeviceViewModel);
            OnPropertyChanged(c => c.MatchHostDevices);
        }

        #endregion AddMatchHostDevice

        #region ToMatchTeamRole

        public MatchTeamRole ToMatchTeamRole()
        {
            // The template role id is kept only for roles that are neither editable nor Halloween
            // roles; if either flag is set, the id is written as null. The devices are then
            // converted one by one through ToMatchHostDevice and appended to a fresh list.
            var matchTeamRole = new MatchTeamRole
            {
                Name = Name,
                MinimumDevices = MinimumDevices,
                MaximumDevices = MaximumDevices,
                HostDeviceTypes = HostDeviceTypes,
                Health = Health,
                AutoRespawnDuration = AutoRespawnDuration,
                MaximumRespawns = MaximumRespawns,
                Ammo = Ammo,
                PlayerMode = PlayerMode,
                RoleType = RoleType,
                GameModeTeamRoleId = CanEdit || IsHalloweenRole ? (Guid?)null : GameModeTeamRoleId,
                MatchHostDevices = new List<MatchHostDevice>()

            };

            matchTeamRole.MatchHostDevices.AddRange(MatchHostDevices.Select(x => x.ToMatchHostDevice()));

            return matchTeamRole;
        }
    
        #endregion ToMatchTeamRole

    #endregion

    #region Private Implementations

        #region DeviceOnPropertyChanged

        /// <summary>
        /// Each check compares the changed property's name with the name of one device property and
        /// raises the matching role aggregate. A Kills change re-announces RoleKills, a
        /// SniperRatingDisplay change announces RoleSniperRatingDisplay, and a HasBonusScore change
        /// announces AnyHasBonusScore. Names that match no check raise nothing. Because the device
        /// property names all differ, a single event fires at most one of these notices.
        /// </summary>
        private void DeviceOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (propertyChangedEventArgs.PropertyName == GetPropertyName<MatchHostDeviceViewModel>(x => x.Kills))
            {
                OnPropertyChanged(c => c.RoleKills);
            }
            if (propertyChangedEventArgs.PropertyName == GetPropertyName<MatchHostDeviceViewModel>(x => x.TimesKilled))
            {
                OnPropertyChanged(c => c.RoleTimesKilled);
            }
            if (propertyChangedEventArgs.PropertyName == GetPropertyName<MatchHostDeviceViewModel>(x => x.TimesHit))
            {
                OnPropertyChanged(c => c.RoleTimesHit);
            }
            if (propertyChangedEventArgs.PropertyName == GetPropertyName<MatchHostDeviceViewModel>(x => x.TimesRevived))
            {
                OnPropertyChanged(c => c.RoleTimesRevived);
            }
            if (propertyChangedEventArgs.PropertyName == GetPropertyName<MatchHostDeviceViewModel>(x => x.TimesHealed))
            {
                OnPropertyChanged(c => c.RoleTimesHealed);
            }
            if (propertyChangedEventArgs.PropertyName == GetPropertyName<MatchHostDeviceViewModel>(x => x.SniperRatingDisplay))
            {
                OnPropertyChanged(x => x.RoleSniperRatingDisplay);
            }
            if (propertyChangedEventArgs.PropertyName == GetPropertyName<MatchHostDeviceViewModel>(x => x.IsCarryingFlag))
            {
                OnPropertyChanged(x => x.RoleCarryingFlags);
            }
            if (propertyChangedEventArgs.PropertyName == GetPropertyName<MatchHostDeviceViewModel>(x => x.ShotsHitReconCaptures))
            {
                OnPropertyChanged(x => x.RoleReconCaptures);
            }
            if (propertyChangedEventArgs.PropertyName == GetPropertyName<MatchHostDeviceViewModel>(x => x.HasBonusScore))
            {
                OnPropertyChanged(x => x.AnyHasBonusScore);
            }
        }

        #endregion

        public bool Remove(MatchHostDeviceViewModel matchHostDeviceViewModel)
        {
            // Returns the collection's own result, which is false when the device was not in it;
            // the property notice is raised either way.
            var remove = MatchHostDevices.Remove(matchHostDeviceViewModel);
            OnPropertyChanged(c => c.MatchHostDevices);
            return remove;
        }

        public void Clear()
        {
            // Empties the role's devices and re-announces the property, after which the summed
            // totals read 0.
            MatchHostDevices.Clear();
            OnPropertyChanged(c => c.MatchHostDevices);
        }

        public bool Contains(MatchHostDeviceViewModel matchHostDeviceViewModel)
        {
            // Membership uses the collection's own equality check for the device view model.
            return MatchHostDevices.Contains(matchHostDeviceViewModel);
        }

    #endregion

        /// <summary>
        /// Explicit interface member that exposes each device as IMatchHostDevice. The projection
        /// runs again on each enumeration, so later changes to the collection show through.
        /// </summary>
        IEnumerable<IMatchHostDevice> IMatchTeamRole.HostDevices { get { return MatchHostDevices.Select(x => (IMatchHostDevice)x); } }
    }

}
