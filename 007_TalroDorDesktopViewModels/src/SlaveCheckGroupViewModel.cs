/*
 * Groups devices under a name and team colour for the slave check page, and wraps each one in a
 * SlaveCheckDeviceViewModel that points back at this group. A group is built in one of two ways.
 * One is a placeholder holding a single device that a host reported but that is not among the
 * known devices. The other is built from an armory group and its devices, and there HostDevices is
 * the subset of Devices whose type is in HostTypesWithSlaves. The page walks Devices and
 * HostDevices across all groups to pick the hosts it polls and to match the slaves they report.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;
using TalroDor.Data;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using PelbeNo.IO.Ports.Zigbee.Hail;
using PelbeNo.Windows.Extensions;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
    public class SlaveCheckGroupViewModel : BaseViewModel<SlaveCheckGroupViewModel>
    {
        // HOST DEVICE WITH SLAVES
        private static readonly List<DeviceType> HostTypesWithSlaves = new List<DeviceType>
                                                                       {
                                                                           DeviceType.BaseStation,     // XA HFB
                                                                           DeviceType.Headband,        // HEADBAND
                                                                           DeviceType.MobileHeadbandPc // MHPC BFB
                                                                       };

        /// <summary>
        /// Placeholder group: HostDevices stays empty, so HasHostDevices is false and this device
        /// is never polled.
        /// </summary>
        public SlaveCheckGroupViewModel(ISlaveDeviceData unknownDevice)
        {
            Name      = DisplayResources.Unknown;
            TeamColor = TeamColor.Unknown;

            Devices = new ObservableCollection<SlaveCheckDeviceViewModel>
                      {
                          new SlaveCheckDeviceViewModel(this, unknownDevice)
                      };

            HostDevices = new ObservableCollection<SlaveCheckDeviceViewModel>();
        }

        public SlaveCheckGroupViewModel(ArmoryDeviceGroup group, IEnumerable<ArmoryDevice> devices)
        {
            Name      = group.Name;
            TeamColor = group.TeamColor;

            // ToList wraps each device exactly once, and each wrapper gets this group as its
            // parent.
            Devices = new ObservableCollection<SlaveCheckDeviceViewModel>(devices.Select(x => new SlaveCheckDeviceViewModel(this, x)).ToList());
            // Filters the wrappers already in Devices rather than making new ones, so a host
            // appears as the same instance in both collections and a flag set through one is seen
            // through the other.
            HostDevices = new ObservableCollection<SlaveCheckDeviceViewModel>(Devices.Where(x => HostTypesWithSlaves.Contains(x.DeviceType)).ToList());
        }

        #region PROPERTIES

        public string Name
        {
            get => GetValue<string>(c => c.Name);
            set => SetValue(c => c.Name, value);
        }

        public TeamColor TeamColor
        {
            get => GetValue<TeamColor>(c => c.TeamColor);
            set => SetValue(c => c.TeamColor, value);
        }

        /// <summary>
        /// Computed from TeamColor on each read; nothing is stored.
        /// </summary>
        public Brush TeamColorBrush => TeamColor.ToBrush(); 

        public ObservableCollection<SlaveCheckDeviceViewModel> Devices
        {
            get => GetValue<ObservableCollection<SlaveCheckDeviceViewModel>>(c => c.Devices);
            set => SetValue(c => c.Devices, value);
        }

        public ObservableCollection<SlaveCheckDeviceViewModel> HostDevices
        {
            get => GetValue<ObservableCollection<SlaveCheckDeviceViewModel>>(c => c.HostDevices);
            set => SetValue(c => c.HostDevices, value);
        }

        /// <summary>
        /// Reads Count at call time; it is always false for a placeholder group.
        /// </summary>
        public bool HasHostDevices => HostDevices.Count > 0;

        #endregion
    }
}
