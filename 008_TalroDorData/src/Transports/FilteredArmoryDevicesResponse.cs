/*
 * Holds the result of a filtered device load and turns each device into a ReservationDevice
 * labelled with its group's color and name.
 */
using TalroDor.Common.Interfaces;
using PelbeNo.Common.Enums;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace TalroDor.Data.Transports
{
	public class FilteredArmoryDevicesResponse
	{
		readonly IDictionary<System.Guid, ArmoryDeviceGroup> _armoryDeviceGroups;

		public FilteredArmoryDevicesResponse(IEnumerable<ArmoryDeviceGroup> armoryDeviceGroups, IEnumerable<ArmoryDevice> armoryDevices)
		{
			ArmoryDevices = armoryDevices;
			// ToDictionary throws if two groups share an Id, and also on a null group sequence.
			_armoryDeviceGroups = armoryDeviceGroups.ToDictionary(x => x.Id, x => x);
        }

		public IEnumerable<ArmoryDevice> ArmoryDevices { get; private set; }
		public IEnumerable<ArmoryDevice> ArmoryDevicesWithZigbeeAddresses => ArmoryDevices.Where(x => !string.IsNullOrEmpty(x.ZigbeeAddress));
		public IEnumerable<IReservationDevice> ArmoryDeviceViewModels
		{
			get
			{
				// Built lazily on every enumeration, so each pass makes new ReservationDevice
				// objects, and a flag such as IsSelected set on one pass is absent on the next.
				return ArmoryDevices.Select(armoryDevice => new { armoryDevice, armoryDeviceGroup = GetArmoryDeviceGroup(armoryDevice.ArmoryDeviceGroupId) })
									.Select(x => new ReservationDevice(x.armoryDevice, x.armoryDeviceGroup));
			}
		}

		ArmoryDeviceGroup GetArmoryDeviceGroup(System.Guid armoryDeviceGroupId)
		{
			// TryGetValue leaves o null when the id is unknown; ReservationDevice then falls back
			// to Turquoise.
			_armoryDeviceGroups.TryGetValue(armoryDeviceGroupId, out var o);
			return o;
		}

		public IEnumerable<ArmoryDevice> TargetViewModelArmoryDevices(ICommand deleteCommand)
		{
			return null;
		}
	}
}
