/*
 * A [Serializable] copy of an equipment group's id, type, name, team color and last update time,
 * plus its facility id. One factory reads the group through a FacilityEquipment and takes
 * FacilityId from that row. The other takes FacilityId from the group itself.
 */
using System;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.Data.Models
{
    [Serializable]
    public class SerializableEquipmentGroup
    {
        /// <summary>
        /// Requires facilityEquipment.EquipmentGroup to be loaded and not null. Unlike
        /// SerializableEquipment.From, it has no fallback to the foreign key and throws
        /// NullReferenceException when the group is missing.
        /// </summary>
        public static SerializableEquipmentGroup From(FacilityEquipment facilityEquipment)
        {
            return new SerializableEquipmentGroup
            {
                Id = facilityEquipment.EquipmentGroup.Id,
                Type = facilityEquipment.EquipmentGroup.Type,
                LastUpdated = facilityEquipment.EquipmentGroup.LastUpdated,
                Name = facilityEquipment.EquipmentGroup.Name,
                TeamColor = facilityEquipment.EquipmentGroup.TeamColor,
                FacilityId = facilityEquipment.FacilityId
            };
        }

        public static SerializableEquipmentGroup From(EquipmentGroup equipmentGroup)
        {
            return new SerializableEquipmentGroup
            {
                Id = equipmentGroup.Id,
                Type = equipmentGroup.Type,
                LastUpdated = equipmentGroup.LastUpdated,
                Name = equipmentGroup.Name,
                TeamColor = equipmentGroup.TeamColor,
                FacilityId = equipmentGroup.FacilityId
            };
        }

        public Guid Id { get; set; }
        public ArmoryGroupType Type { get; set; }
        public DateTime LastUpdated { get; set; }
        public string Name { get; set; }
        public TeamColor TeamColor { get; set; }
        public Guid FacilityId { get; set; }
    }
}
