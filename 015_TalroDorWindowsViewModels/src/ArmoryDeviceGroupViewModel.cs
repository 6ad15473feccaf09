/*
 * Wraps one device group (a team) for data binding. The constructor copies the group record's id,
 * name, accessory flag, color, facility id and last-update time into observable properties. The
 * group owns an ObservableCollection of device view models and points each device's Group back at
 * itself, both at construction and through Add. TeamColor has no storage of its own; it converts
 * to and from ColorBrush. Swap checks accept only a device that belongs to a different group.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Input;
using System.Windows.Media;
using TalroDor.Windows.ViewModels.Extensions;
using TalroDor.Windows.ViewModels.Interfaces;
using TalroDor.Common.Interfaces;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Controls;
using PelbeNo.Windows.Extensions;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Windows.ViewModels
{
    /// <summary>
    /// Class for managing Armory Devices by Team
    /// </summary>
    public class ArmoryDeviceGroupViewModel : BaseViewModel<ArmoryDeviceGroupViewModel>, ISwapTagObject,
        IArmoryDeviceGroup
    {
        public static IEnumerable<Brush> AvailableColors { get {
             return TeamColorUtility.TeamColorToBrushDictionary.Values;
        }}

        public Brush ColorBrush
        {
            get { return GetValue(c => c.ColorBrush); }
            set
            {
                // TeamColor is passed as a dependent property because its value is computed from
                // this brush.
                SetValue(c => c.ColorBrush, value, 
                    c=>c.TeamColor
                    );
            }
        }

        public ICommand DeleteTeamCommand
        {
            get { return GetValue(c=>c.DeleteTeamCommand); }
            set { SetValue(c=>c.DeleteTeamCommand, value); }
        }

        /// <summary>
        /// The devices assigned to this device group
        /// </summary>
        public ObservableCollection<ArmoryDeviceViewModel> Devices
        {
            get { return GetValue(c => c.Devices); }
            set
            {
                SetValue(c => c.Devices, value);
            }
        }

        public bool HasHostDevices
        {
            get { return Devices.Any(x => x.IsHostDevice); }
        }

        public IEnumerable<ArmoryDeviceViewModel> HostDevices
        {
            // ToList takes a snapshot, so callers can iterate the result while Devices changes.
            get { return Devices.Where(d => d.IsHostDevice).ToList(); }
        }

        /// <summary>
        /// The group whose Id equals its FacilityId is the default one, so a group created with the
        /// same Guid for both counts as default.
        /// </summary>
        public bool IsDefault { get { return FacilityId == Id; } }

        public Guid FacilityId
        {
            get { return GetValue(c => c.FacilityId); }
            set { SetValue(c => c.FacilityId, value); }
        }

        public Guid Id { get; private set; }

        public ICommand ToggleIsAccessoryCommand
        {
            get { return GetValue(c=>c.ToggleIsAccessoryCommand); }
            set { SetValue(c=>c.ToggleIsAccessoryCommand, value); }
        }

        public bool IsAccessory 
        { 
            get { return GetValue(c=>c.IsAccessory); }
            set {
                // AccessoryDisplay is named too because its text is chosen from IsAccessory.
                SetValue(c=>c.IsAccessory, value, 
                    c=>c.AccessoryDisplay
                );
            }
        }

        public string AccessoryDisplay {
            get
            {
                return IsAccessory ? DisplayResources.Accessories : DisplayResources.Normal;
            }
        }

        public DateTime? LastUpdated {
            get { return GetValue(c => c.LastUpdated); }
            set {SetValue(c => c.LastUpdated, value);} 
        }

        public string Name
        {
            get { return GetValue(c => c.Name); }
            set { SetValue(c => c.Name, value); }
        }

        public TeamColor TeamColor {
            // Reading converts the stored brush back to a TeamColor. Writing replaces the brush,
            // which in turn notifies TeamColor.
            get { return ColorBrush.ToTeamColor(); }
            set { ColorBrush = value.ToBrush(); }
        }

        public bool CanSwap(ISwapTagObject swapWith)
        {
            // This returns true only for a device whose Group is not this exact instance. Other
            // groups and any other ISwapTagObject return false.
            return swapWith is ArmoryDeviceViewModel && !ReferenceEquals(((ArmoryDeviceViewModel) swapWith).Group, this);
        }

        public bool ShouldContinueSwapping(ISwapTagObject lastSwapWith)
        {
            return true;
        }

        public void Add(IEnumerable<ArmoryDeviceViewModel> armoryDeviceViewModels)
        {
            // Each device goes through the single-device Add, so every one gets its Group set.
            armoryDeviceViewModels.ForEach(Add);
        }

        public void Add(ArmoryDeviceViewModel armoryDevice)
        {
            // Group is set before the collection add, so handlers reacting to the add already see
            // the device pointing at this group.
            armoryDevice.Group = this;
            Devices.Add(armoryDevice);
        }

        public void CopyFrom(IArmoryDeviceGroup armoryDeviceGroup)
        {
            // Editable fields are copied, but Id and FacilityId are not. TeamColor goes through
            // the brush setter.
            IsAccessory = armoryDeviceGroup.IsAccessory;
            LastUpdated = armoryDeviceGroup.LastUpdated;
            Name = armoryDeviceGroup.Name;
            TeamColor = armoryDeviceGroup.TeamColor;
        }

        public void Remove(ArmoryDeviceViewModel armoryDeviceViewModel)
        {
            // Removing a device that is not in the list does nothing. The device's Group is left
            // as it was.
            if (Devices.Contains(armoryDeviceViewModel))
                Devices.Remove(armoryDeviceViewModel);
        }

        public ArmoryDeviceGroupViewModel(IArmoryDeviceGroup armoryDeviceGroup, ICommand deleteTeamCommand) : 
            this(armoryDeviceGroup, new ArmoryDeviceViewModel[0], deleteTeamCommand)
        {
        }

        /// <summary>
        /// Constructor for all the devices assigned to this team
        /// </summary>
        public ArmoryDeviceGroupViewModel(IArmoryDeviceGroup armoryDeviceGroup, IEnumerable<ArmoryDeviceViewModel> devices,
            ICommand deleteTeamCommand)
        {
            // Id has a private setter, and this is the only place it is assigned.
            Id = armoryDeviceGroup.Id;
            Name = armoryDeviceGroup.Name;
            IsAccessory = armoryDeviceGroup.IsAccessory;
            ColorBrush = armoryDeviceGroup.TeamColor.ToBrush();
            FacilityId = armoryDeviceGroup.FacilityId;
            LastUpdated = armoryDeviceGroup.LastUpdated;
            DeleteTeamCommand = deleteTeamCommand;


            // The toggle flips IsAccessory, whose setter also refreshes AccessoryDisplay.
            ToggleIsAccessoryCommand = new RelayCommand(p=>
               {
                   IsAccessory = !IsAccessory;
               });
            
            // A null device sequence gives an empty collection. Otherwise the items are copied
            // into a new collection.
            Devices = devices==null?
                new ObservableCollection<ArmoryDeviceViewModel>():
                new ObservableCollection<ArmoryDeviceViewModel>(
                    devices
                    );

            // Every initial device is pointed back at this group, matching what Add does for
            // devices added later.
            Devices.ForEach(x =>
                {
                    x.Group = this;
                });
        }
    }
}
