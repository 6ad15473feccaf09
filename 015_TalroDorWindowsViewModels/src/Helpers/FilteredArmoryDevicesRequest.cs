/*
 * Immutable query settings for loading armory devices: a facility, whether to include accessories
 * and device groups, and a device-type filter. The constructor is private, so requests come only
 * from the three factories. An empty type list means no filter, and LoadAllDevices then reports
 * true.
 */
using System;
using System.Linq;
using PelbeNo.Common.Enums;

namespace TalroDor.Windows.ViewModels.Helpers
{
    public class FilteredArmoryDevicesRequest
    {
        private FilteredArmoryDevicesRequest(Guid facilityId, bool includeAccessories, bool includeArmoryDeviceGroups, params DeviceType[] deviceTypes)
        {
            IncludeArmoryDeviceGroups = includeArmoryDeviceGroups;
            IncludeAccessories = includeAccessories;
            FacilityId = facilityId;
            DeviceTypes = deviceTypes;
        }

        public short[] DeviceTypeIds
        {
            // Rebuilt on each read by casting each enum value to short, for example a type whose
            // value is 3 gives 3.
            get { return (DeviceTypes.Select(x => (short) x)).ToArray(); }
        }

        public DeviceType[] DeviceTypes { get; private set; }
        public Guid FacilityId { get; private set; }
        public bool IncludeAccessories { get; private set; }
        public bool IncludeArmoryDeviceGroups { get; private set; }

        public bool LoadAllDevices
        {
            get { return !DeviceTypes.Any(); }
        }

        public static FilteredArmoryDevicesRequest ForArmoryService(Guid facilityId)
        {
            // No device types are passed, so the params array is empty and LoadAllDevices is true.
            return new FilteredArmoryDevicesRequest(facilityId, true, true);
        }

        public static FilteredArmoryDevicesRequest ForEquipmentAssignmentPageViewModel(Guid facilityId, DeviceType[] deviceTypes)
        {
            return new FilteredArmoryDevicesRequest(facilityId, true, true, deviceTypes);
        }

        public static FilteredArmoryDevicesRequest ForMatchSetupPageViewModel(Guid facilityId, DeviceType[] deviceTypes)
        {
            // Unlike the equipment-assignment request, this one excludes accessories and device
            // groups.
            return new FilteredArmoryDevicesRequest(facilityId, false, false, deviceTypes);
        }
    }
}
