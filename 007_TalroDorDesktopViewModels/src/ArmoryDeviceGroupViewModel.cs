/*
 * Represents one armory device group and the device view models in it, ordered by device name.
 * Each device added through the constructor or Add gets Group set to this group and is watched
 * through PropertyChanged. A selection change refreshes HasSelectedDevice, and a name change
 * removes and re-inserts the device to keep the order. Add takes a device away from its previous
 * group first, so moving between groups goes through one call. CopyFrom and ToArmoryDeviceGroup
 * move the group's own fields to and from the ArmoryDeviceGroup data object, without the devices.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Input;
using TalroDor.Data;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Controls;
using PelbeNo.Windows.Extensions;

namespace TalroDor.Desktop.ViewModels
{
    public class ArmoryDeviceGroupViewModel : IceSubPageViewModel<ArmoryDeviceGroupViewModel>,
                                              ISwapTagObject,
                                              IEquatable<ArmoryDeviceGroupViewModel>
    {
        /// <summary>
        /// Set while DeselectDevices runs, so the device handler ignores the per-device IsSelected
        /// changes and HasSelectedDevice is raised once afterwards.
        /// </summary>
        private bool _isDeselecting;
        /// <summary>
        /// Case-insensitive current-culture name comparison used for sorted inserts in Add. The
        /// constructor's orderby uses the default string ordering instead.
        /// </summary>
        private readonly Comparison<ArmoryDeviceViewModel> _armoryDeviceViewModelNameComparison = (x, y) => String.Compare(x.DeviceName, y.DeviceName, StringComparison.CurrentCultureIgnoreCase);

        /// <summary>
        /// Starts the group with no devices.
        /// </summary>
        public ArmoryDeviceGroupViewModel(ArmoryDeviceGroup armoryDeviceGroup, ICommand deleteGroupCommand, ICommand selectGroupCommand) : this(armoryDeviceGroup, new ArmoryDeviceViewModel[0], deleteGroupCommand, selectGroupCommand)
        {
        }
        public ArmoryDeviceGroupViewModel(ArmoryDeviceGroup armoryDeviceGroup, IEnumerable<ArmoryDeviceViewModel> devices, ICommand deleteGroupCommand, ICommand selectGroupCommand)
        {
            Id = armoryDeviceGroup.Id;
            Name = armoryDeviceGroup.Name;
            Type = armoryDeviceGroup.Type;
            TeamColor = armoryDeviceGroup.TeamColor;
            FacilityId = armoryDeviceGroup.FacilityId;
            LastUpdated = armoryDeviceGroup.LastUpdated;
            DeleteGroupCommand = deleteGroupCommand;
            SelectGroupCommand = selectGroupCommand;

            // A null device list gives an empty collection rather than an exception.
            Devices = devices == null ?
                          new ObservableCollection<ArmoryDeviceViewModel>() :
                          new ObservableCollection<ArmoryDeviceViewModel>((from x in devices orderby x.DeviceName select x).ToList());

            foreach (ArmoryDeviceViewModel armoryDeviceViewModel in Devices)
            {
                // Claims each initial device and subscribes to it, matching what Add does for
                // later devices.
                armoryDeviceViewModel.Group = this;
                armoryDeviceViewModel.PropertyChanged += ArmoryDevicePropertyChanged;
            }

            DeselectDevicesCommand = new RelayCommand(DeselectDevices);
        }

        private void DeselectDevices(object obj)
        {
            try
            {
                _isDeselecting = true;
                foreach (ArmoryDeviceViewModel deviceViewModel in Devices)
                {
                    deviceViewModel.IsSelected = false;
                }
                OnPropertyChanged(c => c.HasSelectedDevice);
            }
            finally
            {
                // Reset in finally so an exception from a device setter cannot leave the handler
                // ignoring changes for good.
                _isDeselecting = false;
            }
        }

        public override string DisplayName => Name ?? "";

        public TeamColor TeamColor
        {
            get => GetValue<TeamColor>(c => c.TeamColor);
            set => SetValue<TeamColor>(c => c.TeamColor, value);
        }

        public ICommand DeleteGroupCommand
        {
            get => GetValue<ICommand>(c => c.DeleteGroupCommand);
            set => SetValue<ICommand>(c => c.DeleteGroupCommand, value);
        }

        public ICommand SelectGroupCommand
        {
            get => GetValue<ICommand>(c => c.SelectGroupCommand);
            set => SetValue<ICommand>(c => c.SelectGroupCommand, value);
        }

        public ICommand SelectDeviceCommand
        {
            get => GetValue<ICommand>(c => c.SelectDeviceCommand);
            set => SetValue<ICommand>(c => c.SelectDeviceCommand, value);
        }

        public ObservableCollection<ArmoryDeviceViewModel> Devices
        {
            get => GetValue<ObservableCollection<ArmoryDeviceViewModel>>(c => c.Devices);
            set => SetValue<ObservableCollection<ArmoryDeviceViewModel>>(c => c.Devices, value);
        }

        public bool HasHostDevices => Devices.Any(x => x.IsHostDevice);
        /// <summary>
        /// ToList makes a snapshot, so later changes to Devices don't alter a sequence that was
        /// already returned.
        /// </summary>
        public IEnumerable<ArmoryDeviceViewModel> HostDevices => Devices.Where(d => d.IsHostDevice).ToList();

        /// <summary>
        /// A group whose Id equals its FacilityId is the facility's default group, which CanDelete
        /// reports as not deletable.
        /// </summary>
        public bool IsDefault => FacilityId == Id;

        public Guid FacilityId
        {
            get => GetValue<Guid>(c => c.FacilityId);
            set => SetValue<Guid>(c => c.FacilityId, value);
        }

        public Guid Id { get; }

        public ArmoryGroupType Type
        {
            get => GetValue<ArmoryGroupType>(c => c.Type);
            set => SetValue<ArmoryGroupType>(c => c.Type, value, c => c.IsHiddenGroup);
        }

        public bool IsHiddenGroup => Type == ArmoryGroupType.Hidden;

        public DateTime? LastUpdated
        {
            get => GetValue<DateTime?>(c => c.LastUpdated);
            set => SetValue<DateTime?>(c => c.LastUpdated, value);
        }

        public string Name
        {
            get => GetValue<string>(c => c.Name);
            set => SetValue<string>(c => c.Name, value, c => c.DisplayName);
        }

        /// <summary>
        /// Built once for the type and shared by all instances.
        /// </summary>
        public static readonly List<EnumDisplay<ArmoryGroupType>> AvailableArmoryGroupTypeList =
            EnumDisplay<ArmoryGroupType>.ToList();

        public bool CanDelete => !IsDefault;
        public bool HasSelectedDevice => Devices.Any(x => x.IsSelected);

        public ICommand DeselectDevicesCommand
        {
            get => GetValue<ICommand>(c => c.DeselectDevicesCommand);
            set => SetValue<ICommand>(c => c.DeselectDevicesCommand, value);
        }

        public bool CanSwap(ISwapTagObject swapWith)
        {
            ArmoryDeviceViewModel viewModel = swapWith as ArmoryDeviceViewModel;
            // Only devices from another group can be swapped in; groups and devices already here
            // are refused.
            return viewModel != null && !ReferenceEquals(viewModel.Group, this);
        }

        public bool ShouldContinueSwapping(ISwapTagObject lastSwapWith)
        {
            return true;
        }

        public void Add(IEnumerable<ArmoryDeviceViewModel> armoryDeviceViewModels)
        {
            armoryDeviceViewModels.ForEach(Add);
        }

        public void Add(ArmoryDeviceViewModel armoryDeviceViewModel)
        {
            // Detaches the device from its previous group first, so a move does not leave it in
            // the old group's Devices.
            if (!Equals(armoryDeviceViewModel.Group, this))
            {
                armoryDeviceViewModel.Group?.Remove(armoryDeviceViewModel);
            }

            armoryDeviceViewModel.Group = this;
            armoryDeviceViewModel.PropertyChanged += ArmoryDevicePropertyChanged;
            OnPropertyChanged(nameof(DisplayName));
            // Inserted at its name position using the case-insensitive comparison rather than
            // appended.
            Devices.InsertSortedOnUi(armoryDeviceViewModel, _armoryDeviceViewModelNameComparison);
        }

        public void CopyFrom(ArmoryDeviceGroup armoryDeviceGroup)
        {
            // Id and FacilityId are not copied, so this group's identity and IsDefault stay as
            // built.
            Type = armoryDeviceGroup.Type;
            LastUpdated = armoryDeviceGroup.LastUpdated;
            Name = armoryDeviceGroup.Name;
            TeamColor = armoryDeviceGroup.TeamColor;
        }

        public void Remove(ArmoryDeviceViewModel armoryDeviceViewModel)
        {
            // Devices not in this group are ignored. Group on a removed device is left unchanged,
            // and Add overwrites it.
            if (!Devices.Contains(armoryDeviceViewModel)) return;
            armoryDeviceViewModel.PropertyChanged -= ArmoryDevicePropertyChanged;
            OnPropertyChanged(nameof(DisplayName));
            Devices.RemoveOnUi(armoryDeviceViewModel);
        }

        public ArmoryDeviceGroup ToArmoryDeviceGroup()
        {
            return new ArmoryDeviceGroup
            {
                Id            = Id,
                FacilityId    = FacilityId,
                Type          = Type,
                Name          = Name,
                TeamColor     = TeamColor,
                LastUpdated   = LastUpdated
            };
        }

        private async void ArmoryDevicePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // While deselecting, all notifications are ignored, including DeviceName changes.
            if (_isDeselecting) return;
            if (e.PropertyName == GetPropertyName<ArmoryDeviceViewModel>(c => c.IsSelected))
            {
                OnPropertyChanged(c => c.HasSelectedDevice);
            }

            if (e.PropertyName == GetPropertyName<ArmoryDeviceViewModel>(c => c.DeviceName))
            {
                ArmoryDeviceViewModel armoryDeviceViewModel = sender as ArmoryDeviceViewModel;
                if (armoryDeviceViewModel == null) return;
                // Removing first unhooks the handler and drops the old position. Add then hooks
                // the handler once again and inserts at the position for the new name; for
                // example, renaming "Alpha" to "Zulu" moves it after "Bravo".
                Remove(armoryDeviceViewModel);
                Add(armoryDeviceViewModel);
            }
        }

        public bool Contains(ArmoryDeviceViewModel armoryDeviceViewModel)
        {
            return Devices.Contains(armoryDeviceViewModel);
        }

        public bool Equals(ArmoryDeviceGroupViewModel other)
        {
            // Equality and the hash code both use Id alone, so two view models built from the same
            // group match.
            return other != null && Id.Equals(other.Id);
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }
    }
}
