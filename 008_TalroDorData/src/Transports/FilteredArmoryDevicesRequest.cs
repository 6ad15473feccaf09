/*
 * Describes which armory devices and groups to load for a facility. The constructor is private, so
 * requests come only from the three factory methods, each of which fixes whether accessories and
 * groups are included.
 */
using PelbeNo.Common.Enums;
using System;
using System.Linq;

namespace TalroDor.Data.Transports
{
	public class FilteredArmoryDevicesRequest
	{
		DeviceType[] DeviceTypeFilter { get; }

		private FilteredArmoryDevicesRequest(Guid facilityId, bool includeAccessories, bool includeArmoryDeviceGroups, params DeviceType[] deviceTypes)
		{
			IncludeArmoryDeviceGroups = includeArmoryDeviceGroups;
			IncludeAccessories = includeAccessories;
			FacilityId = facilityId;
			DeviceTypes = deviceTypes;
		}

		public DeviceType[] DeviceTypes { get; private set; }
		public Guid FacilityId { get; private set; }
		public bool IncludeAccessories { get; private set; }
		public bool IncludeArmoryDeviceGroups { get; private set; }
		/// <summary>
		/// An empty DeviceTypes means no type filter: ForArmoryService passes no types, so its
		/// array is empty and this is true. A null array given to the other factories is stored as
		/// is, and reading this property then throws.
		/// </summary>
		public bool LoadAllDevices => !DeviceTypes.Any();
        

		public static FilteredArmoryDevicesRequest ForArmoryService(Guid facilityId) => new FilteredArmoryDevicesRequest(facilityId, true, true);
		public static FilteredArmoryDevicesRequest ForEquipmentAssignmentPageViewModel(Guid facilityId, DeviceType[] deviceTypes) => new FilteredArmoryDevicesRequest(facilityId, false, true, deviceTypes);
		public static FilteredArmoryDevicesRequest ForMatchSetupPageViewModel(Guid facilityId, DeviceType[] deviceTypes) => new FilteredArmoryDevicesRequest(facilityId, false, false, deviceTypes);
    }
}
