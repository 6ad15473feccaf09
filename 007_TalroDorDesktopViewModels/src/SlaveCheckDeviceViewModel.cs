/*
 * Represents one device in a slave check, built either from ISlaveDeviceData or from an
 * ArmoryDevice record. It holds the links found for that device: the device it is slaved to, one
 * headband slave, one StressX slave and any number of gun slaves. ClearSlaves resets all of these
 * links and marks the slaves as not retrieved.
 */
using TalroDor.Data;
using System.Linq;
using System.Linq.Expressions;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;
using PelbeNo.IO.Ports.Zigbee.Hail;
using PelbeNo.Windows.Collections;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
    public class SlaveCheckDeviceViewModel : BaseViewModel<SlaveCheckDeviceViewModel>
    {
        /// <summary>
        /// ISlaveDeviceData supplies no name, so the name is the UnknownDevice resource text. The
        /// infrared address is the device id as eight uppercase hex digits, so id 255 gives
        /// 000000FF, and no Zigbee address is set.
        /// </summary>
        public SlaveCheckDeviceViewModel(SlaveCheckGroupViewModel group, ISlaveDeviceData device)
            : this()
        {
            this.Group = group;
            this.DeviceName = DisplayResources.UnknownDevice;
            this.DeviceType = device.DeviceType;
            this.InfraredAddress = device.DeviceId.ToString("X8");
        }

        public SlaveCheckDeviceViewModel(SlaveCheckGroupViewModel group, ArmoryDevice device)
            : this()
        {
            this.Group = group;
            this.DeviceName = device.DeviceName;
            this.DeviceType = device.DeviceType;
            this.InfraredAddress = device.InfraredAddress;
            this.ZigbeeAddress = device.ZigbeeAddress;
        }

        /// <summary>
        /// Both public constructors chain here, so GunSlaves exists before any other member is set.
        /// </summary>
        private SlaveCheckDeviceViewModel()
        {
            this.GunSlaves = new ConcurrentObservableCollection<SlaveCheckDeviceViewModel>();
        }

        public SlaveCheckGroupViewModel Group
        {
            get { return GetValue(c => c.Group); }
            set { SetValue(c => c.Group, value); }
        }

        public string DeviceName
        {
            get { return GetValue(c => c.DeviceName); }
            set
            {
                // Null, empty or whitespace-only names are ignored and the previous name is kept,
                // so a blank name on an ArmoryDevice is not stored.
                if (string.IsNullOrEmpty(value?.Trim()))
                    return;

                SetValue(c => c.DeviceName, value);
            }
        }

        public DeviceType DeviceType
        {
            get { return GetValue(c => c.DeviceType); }
            set { SetValue(c => c.DeviceType, value); }
        }

        public string InfraredAddress
        {
            get { return GetValue(c => c.InfraredAddress); }
            set { SetValue(c => c.InfraredAddress, value); }
        }

        public string ZigbeeAddress
        {
            get { return GetValue(c => c.ZigbeeAddress); }
            set { SetValue(c => c.ZigbeeAddress, value); }
        }

        public bool SlavesRetrieved
        {
            get { return GetValue(c => c.SlavesRetrieved); }
            set { SetValue(c => c.SlavesRetrieved, value); }
        }

        public SlaveCheckDeviceViewModel SlavedToDevice
        {
            get { return GetValue(c => c.SlavedToDevice); }
            // IsSlaved is passed along with the value because it is computed from SlavedToDevice.
            set { SetValue(c => c.SlavedToDevice, value, c => c.IsSlaved); }
        }

        public bool IsSlaved => this.SlavedToDevice != null;

        public SlaveCheckDeviceViewModel HeadbandSlave
        {
            get { return GetValue(c => c.HeadbandSlave); }
            set { SetValue(c => c.HeadbandSlave, value); }
        }

        public SlaveCheckDeviceViewModel StressXSlave
        {
            get { return GetValue(c => c.StressXSlave); }
            set { SetValue(c => c.StressXSlave, value); }
        }

        public ConcurrentObservableCollection<SlaveCheckDeviceViewModel> GunSlaves
        {
            get { return GetValue(c => c.GunSlaves); }
            // GunSlavesString is named here because it is computed from the collection; Add or
            // Clear on the existing collection goes through no setter.
            set { SetValue(c => c.GunSlaves, value, c => c.GunSlavesString); }
        }

        /// <summary>
        /// Joins the gun slave names with a comma and a space, so slaves named A and B give "A, B",
        /// and an empty collection gives an empty string.
        /// </summary>
        public string GunSlavesString
            => string.Join(", ", this.GunSlaves
                .Select(s => s.DeviceName));

        public void ClearSlaves()
        {
            this.HeadbandSlave = null;
            this.StressXSlave = null;
            // The gun list is cleared in place rather than replaced, so the same collection object
            // is kept.
            this.GunSlaves.Clear();
            this.SlavedToDevice = null;
            this.SlavesRetrieved = false;
        }
    }
}
