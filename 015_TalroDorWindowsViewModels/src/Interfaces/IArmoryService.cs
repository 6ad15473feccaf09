/*
 * Declares the storage operations for armory data: devices, device groups, tasks and shooting
 * gallery pairs. Most are looked up, saved or deleted by id, often scoped by facility. Devices can
 * also be found by RFID or Zigbee address. Whole equipment and shooting gallery sets for a
 * facility move through transport objects. Some save methods return the saved items and others
 * return nothing.
 */
using System;
using System.Collections.Generic;
using TalroDor.Windows.ViewModels.Helpers;
using TalroDor.Data.Transports;

namespace TalroDor.Windows.ViewModels.Interfaces
{
    public interface IArmoryService
    {
        void DeleteArmoryDevice(IArmoryDevice device);

        /// <summary>
        /// This overload takes only an id, with no facility id alongside it.
        /// </summary>
        void DeleteArmoryDevice(Guid id);

        void DeleteArmoryDeviceGroup(IArmoryDeviceGroup armoryDeviceGroup, Guid facilityId);

        void DeleteArmoryDeviceGroups(IEnumerable<Guid> armoryDeviceGroupIdsToDelete, Guid facilityId);

        /// <summary>
        /// The parameter name says each id may be either a barracks id or an armory device id;
        /// facilityId scopes the deletion.
        /// </summary>
        void DeleteArmoryDevices(IEnumerable<Guid> barracksIdsOrArmoryDeviceId, Guid facilityId);

        void DeleteArmoryTask(Guid id);

        void DeleteShootingGalleryPair(Guid id);

        IArmoryDeviceGroup FindGroupForDevice(Guid armoryDeviceId);

        IArmoryDevice GetArmoryDevice(Guid id, Guid facilityId);

        IArmoryDevice GetArmoryDeviceByRfidAddress(string rfid);

        IArmoryDevice GetArmoryDeviceByZigbeeAddress(string address);

        IArmoryDeviceGroup GetArmoryDeviceGroup(Guid id);

        IEnumerable<IArmoryDeviceGroup> GetArmoryDeviceGroups(Guid facilityId);

        IEnumerable<IArmoryTask> GetArmoryTasks(Guid facilityId);

        EquipmentTransport GetEquipmentTransport(Guid facilityId);

        FilteredArmoryDevicesResponse GetFilteredArmoryDevices(FilteredArmoryDevicesRequest filteredArmoryDevicesRequest);

        ShootingGalleryTransport GetShootingGalleryTransport(Guid facilityId);

        void SaveArmoryDevice(IArmoryDevice device, bool updateFromUsb = false);

        void SaveArmoryDeviceGroup(IArmoryDeviceGroup armoryDeviceGroup);

        void SaveArmoryDeviceGroups(EquipmentTransport equipmentTransport);

        /// <summary>
        /// Unlike the overload that takes an EquipmentTransport, this one returns a sequence of
        /// groups.
        /// </summary>
        IEnumerable<IArmoryDeviceGroup> SaveArmoryDeviceGroups(IEnumerable<IArmoryDeviceGroup> armoryDeviceGroups);

        IEnumerable<IArmoryDevice> SaveArmoryDevices(IEnumerable<IArmoryDevice> devices);

        void SaveArmoryDevicesNonBarracksData(IEnumerable<IArmoryDevice> devices);

        void SaveArmoryTask(IArmoryTask task);

        void SaveShootingGallery(ShootingGalleryTransport shootingGalleryTransport);

        bool UpdateExistingDefaultGroup(Guid facilityId);
    }
}
