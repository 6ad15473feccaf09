/*
 * Creates IArmoryDeviceGroup objects only through static methods, because the constructor is
 * private. The four options are a fresh named group, a per-facility default group, a copy of a
 * server SerializableEquipmentGroup, or a copy of an existing group, optionally moved to another
 * facility. Groups made by CreateArmoryDeviceGroup and DefaultArmoryDeviceGroup are not
 * accessories, use TeamColor.Red and have a null LastUpdated.
 */
using System;
using TalroDor.Web.Data.Models;
using TalroDor.Windows.ViewModels.Interfaces;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Windows.ViewModels
{
    public class ArmoryDeviceGroupFactory : IArmoryDeviceGroup
    {
        private ArmoryDeviceGroupFactory(
            Guid id,
            Guid facilityId,
            string name,
            bool isAccessory,
            TeamColor teamColor,
            DateTime? lastUpdated)
        {
            FacilityId = facilityId;
            LastUpdated = lastUpdated;
            Id = id;
            Name = name;
            IsAccessory = isAccessory;
            TeamColor = teamColor;
        }

        public Guid Id { get; private set; }

        /// <summary>
        /// FacilityId is the only property with a public setter, so a group's facility can be
        /// changed after it is created.
        /// </summary>
        public Guid FacilityId { get; set; }

        public bool IsAccessory { get; private set; }

        public string Name { get; private set; }

        public TeamColor TeamColor { get; private set; }

        public DateTime? LastUpdated { get; private set; }

        public static IArmoryDeviceGroup CreateArmoryDeviceGroup(
            string name,
            Guid facilityId)
        {
            // Each call draws a new Guid, so two groups created with the same name and facility
            // still get different Ids.
            return
                new ArmoryDeviceGroupFactory(Guid.NewGuid(), facilityId, name, false, TeamColor.Red, null);
        }

        public static IArmoryDeviceGroup DefaultArmoryDeviceGroup(Guid facilityId)
        {
            // Reuses the facility id as the group's own Id, so a facility's default group always
            // has the same id. For example, facility F yields a group with Id F and FacilityId F,
            // named from DisplayResources.NoGrouping.
            return
                new ArmoryDeviceGroupFactory(facilityId, facilityId, DisplayResources.NoGrouping, false, TeamColor.Red, null);
        }

        public static IArmoryDeviceGroup From(SerializableEquipmentGroup group)
        {
            return new ArmoryDeviceGroupFactory(
                group.Id,
                group.FacilityId,
                group.Name,
                group.IsAccessory,
                group.TeamColor,
                group.LastUpdated);
        }

        public static IArmoryDeviceGroup From(IArmoryDeviceGroup armoryDeviceGroup)
        {
            // Delegates to the two-argument overload with the group's own FacilityId, giving a new
            // object with identical values.
            return From(armoryDeviceGroup, armoryDeviceGroup.FacilityId);
        }

        public static IArmoryDeviceGroup From(IArmoryDeviceGroup armoryDeviceGroup, Guid facilityId)
        {
            return new ArmoryDeviceGroupFactory(
                armoryDeviceGroup.Id,
                facilityId,
                armoryDeviceGroup.Name,
                armoryDeviceGroup.IsAccessory,
                armoryDeviceGroup.TeamColor,
                armoryDeviceGroup.LastUpdated);
        }
    }
}
