/*
 * Holds one device's row in the slave check and the links a registration reply creates for it. A
 * host row keeps its headband, StressX and gun slaves. A slave row points back to its host through
 * SlavedToDevice. ClearSlaves resets both sides for this one row before a new check or reply fills
 * them.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using TalroDor.Windows.ViewModels.Interfaces;
using TalroDor.Common.Interfaces;
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.Zigbee.Hail;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Windows.ViewModels
{
	public class SlaveCheckDeviceViewModel : BaseViewModel<SlaveCheckDeviceViewModel>
	{
		#region Constructors

		/// <summary>
		/// Used for a slave reported in a reply that matches no known device, so the name is the
		/// unknown-device text and no Zigbee address is set.
		/// </summary>
		public SlaveCheckDeviceViewModel(SlaveCheckGroupViewModel group, ISlaveDeviceData device)
			: this()
		{
			Group = group;
			DeviceName = PelbeNo.Common.Languages.DisplayResources.UnknownDevice;
			DeviceType = device.DeviceType;
			// Eight uppercase hex digits, so id 0x1A2B becomes "00001A2B"; the page matches
			// reported slaves to rows by comparing this string.
			InfraredAddress = device.DeviceId.ToString("X8");
		}

		public SlaveCheckDeviceViewModel(SlaveCheckGroupViewModel group, IArmoryDevice device)
			: this()
		{
			Group = group;
			DeviceName = device.DeviceName;
			DeviceType = device.DeviceType;
			InfraredAddress = device.InfraredAddress;
			ZigbeeAddress = device.ZigbeeAddress;
		}

		private SlaveCheckDeviceViewModel()
		{
			// Every public constructor chains here, so GunSlaves is not null when GunSlavesString
			// or ClearSlaves first read it.
			GunSlaves = new ObservableCollection<SlaveCheckDeviceViewModel>();
		}

		#endregion

		#region Properties

		public SlaveCheckGroupViewModel Group
		{
			get { return GetValue(c => c.Group); }
			set { SetValue(c => c.Group, value); }
		}

		public string DeviceName
		{
			get { return GetValue(c => c.DeviceName); }
			set { SetValue(c => c.DeviceName, value); }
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
			set { SetValue(c => c.SlavedToDevice, value, c => c.IsSlaved); }
		}

		public bool IsSlaved
		{
			get { return SlavedToDevice != null; }
		}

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

		public ObservableCollection<SlaveCheckDeviceViewModel> GunSlaves
		{
			get { return GetValue(c => c.GunSlaves); }
			set { SetValue(c => c.GunSlaves, value, c => c.GunSlavesString); }
		}

		public string GunSlavesString
		{
			// Joins slave names, so guns named A and B give "A, B", and an empty list gives an
			// empty string.
			get { return String.Join(", ", GunSlaves.Select(s => s.DeviceName)); }
		}

		#endregion

		#region Methods

		public void ClearSlaves()
		{
			HeadbandSlave = null;
			StressXSlave = null;
			GunSlaves.Clear();

			// Clearing the back link too lets a host that was itself slaved be polled again, since
			// the page polls only hosts that are neither answered nor slaved.
			SlavedToDevice = null;

			SlavesRetrieved = false;
		}

		#endregion
	}
}
