/*
 * Declares the data service for a facility's armory: devices, device groups, tasks and shooting
 * gallery pairs. Items are looked up by Guid, RFID or Zigbee address, and saved singly or in bulk.
 * Transport types carry the composite reads and writes: EquipmentTransport pairs groups with their
 * devices, and FilteredArmoryDevicesRequest selects which devices and groups come back in a
 * FilteredArmoryDevicesResponse.
 */
using TalroDor.Data.Transports;
using PelbeNo.Common.Enums;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalroDor.Data.Services
{
	public interface IArmoryService
	{
		void DeleteArmoryDevice(ArmoryDevice device);
		void DeleteArmoryDevice(Guid id);
		void DeleteArmoryDeviceGroup(ArmoryDeviceGroup armoryDeviceGroup, Guid facilityId);
		void DeleteArmoryDeviceGroups(IEnumerable<Guid> armoryDeviceGroupIdsToDelete, Guid facilityId);
		void DeleteArmoryDevices(IEnumerable<Guid> barracksIdsOrArmoryDeviceId, Guid facilityId);
		void DeleteArmoryTask(Guid id);
		ArmoryDevice GetArmoryDevice(Guid id, Guid facilityId);
		ArmoryDevice GetArmoryDeviceByRfidAddress(string rfid);
		ArmoryDevice GetArmoryDeviceByZigbeeAddress(string address);
		List<ArmoryDevice> GetArmoryDevicesByZigbeeAddresses(List<string> addresses);
		/// <summary>
		/// Same lookup as the overload above, with the facility id as a second argument.
		/// </summary>
		ArmoryDevice GetArmoryDeviceByZigbeeAddress(string address, Guid facilityId);
		ArmoryDeviceGroup GetArmoryDeviceGroup(Guid id);
		/// <summary>
		/// The group that holds the device, or null when the device is unknown.
		/// </summary>
		ArmoryDeviceGroup FindGroupForDevice(Guid armoryDeviceId);
		/// <summary>
		/// The facility's groups and devices with the shooting gallery's pairs and chosen equipment.
		/// </summary>
		ShootingGalleryTransport GetShootingGalleryTransport(Guid facilityId);
		void SaveShootingGallery(ShootingGalleryTransport shootingGalleryTransport);
		void DeleteShootingGalleryPair(Guid id);
		IEnumerable<ArmoryDeviceGroup> GetArmoryDeviceGroups(Guid facilityId);
        /// <summary>
        /// Because of params, callers may pass any number of group types, including none, which
        /// arrives as an empty array.
        /// </summary>
        IEnumerable<ArmoryDeviceGroup> GetArmoryDeviceGroups(Guid facilityId, params ArmoryGroupType[] types);
        IEnumerable<ArmoryDevice> GetArmoryDevices(Guid facilityId);
		IEnumerable<ArmoryTask> GetArmoryTasks(Guid facilityId);
		EquipmentTransport GetEquipmentTransport(Guid facilityId);
		/// <summary>
		/// Build the request with one of FilteredArmoryDevicesRequest's factory methods, since its
		/// constructor is private; the async overload takes the same request.
		/// </summary>
		FilteredArmoryDevicesResponse GetFilteredArmoryDevices(FilteredArmoryDevicesRequest filteredArmoryDevicesRequest);
		Task<FilteredArmoryDevicesResponse> GetFilteredArmoryDevicesAsync(FilteredArmoryDevicesRequest filteredArmoryDevicesRequest);
		List<ArmoryDevice> GetRfidHallways(Guid facilityId);
		Guid SaveArmoryDevice(ArmoryDevice device);
		void SaveArmoryDeviceGroup(ArmoryDeviceGroup armoryDeviceGroup);
		IEnumerable<ArmoryDeviceGroup> SaveArmoryDeviceGroups(IEnumerable<ArmoryDeviceGroup> armoryDeviceGroups);
		/// <summary>
		/// Takes the same grouped shape that GetEquipmentTransport returns.
		/// </summary>
		void SaveArmoryDeviceGroupsAndDevices(EquipmentTransport equipmentTransport, Guid facilityId);
		IEnumerable<ArmoryDevice> SaveArmoryDevices(IEnumerable<ArmoryDevice> devices, Guid facilityId);
		void SaveArmoryTask(ArmoryTask task);
		short GetNextInfraredLocalId(Guid facilityId);
		IEnumerable<ArmoryDevice> GetEquipmentByHostDeviceType(HostDeviceTypes types);
    }
}
