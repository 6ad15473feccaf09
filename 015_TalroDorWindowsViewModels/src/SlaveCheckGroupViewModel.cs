/*
 * Groups check rows by team and picks out the rows that can host slaves. Devices and HostDevices
 * hold the same row instances, so a reply recorded on a host row shows in both lists. HostDevices
 * holds only rows whose type is listed in HostTypesWithSlaves.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Media;
using TalroDor.Windows.ViewModels.Extensions;
using TalroDor.Windows.ViewModels.Interfaces;
using TalroDor.Common.Interfaces;
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.Zigbee.Hail;
using PelbeNo.Windows.Extensions;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Windows.ViewModels
{
	public class SlaveCheckGroupViewModel : BaseViewModel<SlaveCheckGroupViewModel>
	{
		#region Constructors

		/// <summary>
		/// Builds a one-row group around a slave missing from the known devices; the group has no
		/// hosts, so HasHostDevices is false.
		/// </summary>
		public SlaveCheckGroupViewModel(ISlaveDeviceData unknownDevice)
		{
			Name = PelbeNo.Common.Languages.DisplayResources.Unknown;
			TeamColor = TeamColor.None;

			Devices = new ObservableCollection<SlaveCheckDeviceViewModel>
			{
				new SlaveCheckDeviceViewModel(this, unknownDevice)
			};
			HostDevices = new ObservableCollection<SlaveCheckDeviceViewModel>();
		}

		public SlaveCheckGroupViewModel(IArmoryDeviceGroup group, IEnumerable<IArmoryDevice> devices)
		{
			Name = group.Name;
			TeamColor = group.TeamColor;

			Devices = new ObservableCollection<SlaveCheckDeviceViewModel>(devices.Select(x => new SlaveCheckDeviceViewModel(this, x)));
			// Filters the rows already made for Devices rather than creating new ones, keeping one
			// instance per device.
			HostDevices = new ObservableCollection<SlaveCheckDeviceViewModel>(Devices.Where(x => HostTypesWithSlaves.Contains(x.DeviceType)));
		}

		#endregion

		#region Properties

		public string Name
		{
			get { return GetValue(c => c.Name); }
			set { SetValue(c => c.Name, value); }
		}

		public TeamColor TeamColor
		{
			get { return GetValue(c => c.TeamColor); }
			set { SetValue(c => c.TeamColor, value); }
		}

		public Brush TeamColorBrush
		{
			get { return TeamColor.ToBrush(); }
		}

		public ObservableCollection<SlaveCheckDeviceViewModel> Devices
		{
			get { return GetValue(c => c.Devices); }
			set { SetValue(c => c.Devices, value); }
		}

		public ObservableCollection<SlaveCheckDeviceViewModel> HostDevices
		{
			get { return GetValue(c => c.HostDevices); }
			set { SetValue(c => c.HostDevices, value); }
		}

		public bool HasHostDevices
		{
			get { return HostDevices.Count > 0; }
		}

		/// <summary>
		/// Only these three types end up in HostDevices and so are polled for registration; rows of
		/// any other type appear only in Devices.
		/// </summary>
		private static readonly List<DeviceType> HostTypesWithSlaves = new List<DeviceType>
		{
			DeviceType.NukeServer,
			DeviceType.VestServer,
			DeviceType.EquipmentServer,
		};

		#endregion
	}
}
