/*
 * Wraps a set of host device view models as one bindable group that links each device back to the
 * group and turns device changes into group-level notifications. A group is built from a team or
 * an ArmoryDeviceGroup, copies its identity fields, and subscribes to its collection and to each
 * device's PropertyChanged. Collection changes and ShowInUnassigned changes refresh IsVisible and
 * NameDisplay. IsSelected changes raise HostDeviceSelectionsChanged unless the group itself is
 * toggling selection. Equality and hashing depend on Id alone.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Extensions;
using PelbeNo.Windows.ViewModels;
using TalroDor.Data;

namespace TalroDor.Desktop.ViewModels
{
    public class HostDeviceGroupViewModel : BaseViewModel<HostDeviceGroupViewModel>, IEquatable<HostDeviceGroupViewModel>
    {
        /// <summary>
        /// True while SelectHostDevices flips device selections, so the many per-device IsSelected
        /// events don't each raise HostDeviceSelectionsChanged; one notification follows the batch
        /// instead.
        /// </summary>
        private bool _isChildNotification;

        /// <summary>
        /// Team-based groups always get type EquipmentAssignment, and the team's
        /// FacilitySessionTeamId becomes the group Id.
        /// </summary>
        public HostDeviceGroupViewModel(EquipmentAssignmentTeamViewModel team, IEnumerable<HostDeviceViewModel> hostDevices) : this(team.FacilitySessionTeamId, team.Name, team.TeamColor, ArmoryGroupType.EquipmentAssignment, hostDevices)
        {

        }

        public HostDeviceGroupViewModel(ArmoryDeviceGroup group, IEnumerable<HostDeviceViewModel> hostDevices) : this(group.Id, group.Name, group.TeamColor, group.Type, hostDevices)
        {
        }

        private HostDeviceGroupViewModel(Guid id, String name, TeamColor teamColor, ArmoryGroupType type, IEnumerable<HostDeviceViewModel> hostDevices)
        {
            Id = id;
            Name = name;
            TeamColor = teamColor;
            Type = type;
            SelectHostDevicesCommand = new RelayCommand<GameModeCategory?>(SelectHostDevices);
            // ToList enumerates the incoming sequence exactly once, so a lazy projection such as
            // the one in Clone produces a single set of device copies.
            HostDevices = new ObservableCollection<HostDeviceViewModel>(hostDevices.ToList());
            // Attached after the initial fill, so the starting devices are wired up in the loop
            // below rather than through NewItems.
            HostDevices.CollectionChanged += HostDevicesCollectionChanged;
            foreach (var device in HostDevices.ToList())
            {
                device.UpdateGroupDetails(this);
                device.PropertyChanged += HostDevicePropertyChanged;
            }
        }
        public ICommand SelectHostDevicesCommand
        {
            get { return GetValue<ICommand>(c => c.SelectHostDevicesCommand); }
            set { SetValue(c => c.SelectHostDevicesCommand, value); }
        }
        public Guid Id
        {
            get { return GetValue<Guid>(c => c.Id); }
            set { SetValue(c => c.Id, value); }
        }
        public String Name
        {
            get { return GetValue<String>(c => c.Name); }
            set { SetValue(c => c.Name, value); }
        }
        public ObservableCollection<HostDeviceViewModel> HostDevices
        {
            get { return GetValue<ObservableCollection<HostDeviceViewModel>>(c => c.HostDevices); }
            set { SetValue(c => c.HostDevices, value); }
        }
        public TeamColor TeamColor
        {
            get { return GetValue<TeamColor>(c => c.TeamColor); }
            set { SetValue(c => c.TeamColor, value); }
        }
        public ArmoryGroupType Type
        {
            get { return GetValue<ArmoryGroupType>(c => c.Type); }
            set { SetValue(c => c.Type, value); }
        }
        /// <summary>
        /// True when at least one device has ShowInUnassigned set; an empty group is hidden.
        /// </summary>
        public Boolean IsVisible
        {
            get { return HostDevices.Any(x => x.ShowInUnassigned); }
        }

        public String NameDisplay
        {
            // For example, a group named Red holding 5 devices, 3 of them shown in unassigned,
            // displays "Red (3)".
            get { return $"{Name} ({HostDevices.Count(h => h.ShowInUnassigned)})"; }
        }

        /// <summary>
        /// This class never assigns it. It only raises it as a change notification when device
        /// selections change.
        /// </summary>
        public bool HostDeviceSelectionsChanged { get; set; }

        public Brush ColorBrush => TeamColor.ToBrush();
        public void UpdateDisplay(IEnumerable<HostDeviceViewModel> allSelectedHostDevices)
        {
            // Devices in this group can be selected only if none of the given selected devices,
            // from any group, has a role. An empty sequence makes All return true, so selection is
            // enabled.
            bool enableSelectionForGroup = allSelectedHostDevices.All(x => x.HasRole == false);
            HostDevices.ForEach(x => x.SelectionEnabled = enableSelectionForGroup);
        }

        public void UpdateDetails(ArmoryDeviceGroup group)
        {
            Id = group.Id;
            Type = group.Type;
            Name = group.Name;
            TeamColor = group.TeamColor;
            // Devices are handed this group again so they can pick up the new Id, name, type and
            // colour.
            UpdateHostDeviceGroupDetails();
        }

        public void UpdateDetails(HostDeviceGroupViewModel group)
        {
            Id = group.Id;
            Type = group.Type;
            Name = group.Name;
            TeamColor = group.TeamColor;
            UpdateHostDeviceGroupDetails();
        }
        private void UpdateHostDeviceGroupDetails()
        {
            foreach (var hostDevice in HostDevices)
            {
                hostDevice.UpdateGroupDetails(this);
            }
        }

        /// <summary>
        /// Devices are copied through their own Clone, and the copy keeps the same Id, so it
        /// compares equal to the original.
        /// </summary>
        public HostDeviceGroupViewModel Clone()
        {
            var hostDevices = HostDevices.Select(x => x.Clone());
            return new HostDeviceGroupViewModel(Id, Name, TeamColor, Type, hostDevices);
        }
        /// <summary>
        /// Toggles the devices allowed for the category: if none is selected, all are selected;
        /// otherwise all are deselected. For example, with two allowed devices and one selected,
        /// both end up deselected.
        /// </summary>
        private void SelectHostDevices(GameModeCategory? gameModeCategory)
        {
            _isChildNotification = true;
            var devices = HostDevices.Where(x => x.IsDeviceTypeAllowed(gameModeCategory)).ToArray();
            var selectAll = devices.Any(x => x.IsSelected) == false;
            devices.ForEach(x => x.IsSelected = selectAll);
            // The flag suppressed the per-device events, so these notifications report the whole
            // batch at once.
            OnPropertyChanged(c => c.HostDevices);
            OnPropertyChanged(c => c.HostDeviceSelectionsChanged);
            _isChildNotification = false;
        }
        /// <summary>
        /// Keeps the per-device subscriptions in step with the collection, then refreshes the
        /// values derived from device count and visibility.
        /// </summary>
        private void HostDevicesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (var hostDevice in e.NewItems.OfType<HostDeviceViewModel>())
                {
                    hostDevice.PropertyChanged += HostDevicePropertyChanged;
                }
            }
            if (e.OldItems != null)
            {
                foreach (var hostDevice in e.OldItems.OfType<HostDeviceViewModel>())
                {
                    hostDevice.PropertyChanged -= HostDevicePropertyChanged;
                }
            }
            OnPropertyChanged(c => c.IsVisible);
            OnPropertyChanged(c => c.NameDisplay);
        }
        private void HostDevicePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == GetPropertyName<HostDeviceViewModel>(c => c.ShowInUnassigned))
            {
                OnPropertyChanged(c => c.IsVisible);
                OnPropertyChanged(c => c.NameDisplay);
            }
            // Selection changes coming from SelectHostDevices are skipped here because that method
            // raises one notification itself.
            if (e.PropertyName == GetPropertyName<HostDeviceViewModel>(c => c.IsSelected) && !_isChildNotification)
            {
                /* For the program assignment selection */
                OnPropertyChanged(c => c.HostDeviceSelectionsChanged);
            }
        }
        public Boolean Equals(HostDeviceGroupViewModel other)
        {
            // Only Id is compared; name, colour, type and devices are ignored.
            return other != null && Id.Equals(other.Id);
        }
        public override bool Equals(object obj)
        {
            return Equals(obj as HostDeviceGroupViewModel);
        }
        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        /// <summary>
        /// Clearing raises CollectionChanged, which refreshes IsVisible to false and NameDisplay to
        /// a count of 0.
        /// </summary>
        public void Clear()
        {
            HostDevices.Clear();
        }
    }
}
