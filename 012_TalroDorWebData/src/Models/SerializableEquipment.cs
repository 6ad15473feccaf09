/*
 * A flat, [Serializable] snapshot of one device and where it sits in a facility. It copies
 * firmware versions, radio and network addresses, RFID settings and mileage from Equipment, and
 * adds the facility id, group id and local id. It holds plain values and no navigation references,
 * so it can be serialized without the entity graph. Both factories copy the same Equipment fields.
 * They differ only in where EquipmentGroupId, FacilityId and LocalId come from: a
 * FacilityEquipment row or the caller's arguments.
 */
using System;
using TalroDor.Common.Interfaces;

namespace TalroDor.Web.Data.Models
{
    [Serializable]
    public class SerializableEquipment
    {
        /// <summary>
        /// Reads facilityEquipment.Equipment, so that navigation must be loaded. If it is null, the
        /// first field access throws NullReferenceException.
        /// </summary>
        public static SerializableEquipment From(FacilityEquipment facilityEquipment)
        {
            var equipment = facilityEquipment.Equipment;

            // EquipmentGroupId uses the loaded EquipmentGroup's Id when it is present. When that
            // navigation is null, it uses the EquipmentGroupId column, so the result is the same
            // whether or not the group was loaded.
            return new SerializableEquipment
            {
                ApplicationVersion = equipment.ApplicationVersion,
                BootloaderVersion = equipment.BootloaderVersion,
                CommunicationProcessorVersion = equipment.CommunicationProcessorVersion,
                GraphicsVersion = equipment.GraphicsVersion,
                AudioVersion = equipment.AudioVersion,
                DeviceType = equipment.DeviceType,
                Id = equipment.Id,
                InfraredAddress = equipment.InfraredAddress,
                LastUpdated = equipment.LastUpdated,
                Name = equipment.Name,
                ZigbeeAddress = equipment.ZigbeeAddress,
                ZigbeeChannel = equipment.ZigbeeChannel,
                RfidAddress = equipment.RfidAddress,
                Rs485Address = equipment.Rs485Address,
                MacAddress = equipment.MacAddress,
                EquipmentGroupId = facilityEquipment.EquipmentGroup == null
                    ? facilityEquipment.EquipmentGroupId
                    : facilityEquipment.EquipmentGroup.Id,
                FacilityId = facilityEquipment.FacilityId,
                Mileage = equipment.Mileage,
                RfidAntennaPower = equipment.RfidAntennaPower,
                RfidMode = equipment.RfidMode,
                LocalId = facilityEquipment.LocalId
            };
        }

        /// <summary>
        /// Needs no FacilityEquipment row: the caller supplies the group, facility and local ids,
        /// and the method copies them as given without checking them.
        /// </summary>
        public static SerializableEquipment From(Equipment equipment, Guid equipmentGroupId, Guid facilityId, short localId)
        {
            return new SerializableEquipment
            {
                ApplicationVersion = equipment.ApplicationVersion,
                BootloaderVersion = equipment.BootloaderVersion,
                CommunicationProcessorVersion = equipment.CommunicationProcessorVersion,
                GraphicsVersion = equipment.GraphicsVersion,
                AudioVersion = equipment.AudioVersion,
                DeviceType = equipment.DeviceType,
                Id = equipment.Id,
                InfraredAddress = equipment.InfraredAddress,
                LastUpdated = equipment.LastUpdated,
                Name = equipment.Name,
                ZigbeeAddress = equipment.ZigbeeAddress,
                ZigbeeChannel = equipment.ZigbeeChannel,
                RfidAddress = equipment.RfidAddress,
                Rs485Address = equipment.Rs485Address,
                MacAddress = equipment.MacAddress,
                EquipmentGroupId = equipmentGroupId,
                FacilityId = facilityId,
                Mileage = equipment.Mileage,
                RfidAntennaPower = equipment.RfidAntennaPower,
                RfidMode = equipment.RfidMode,
                LocalId = localId
            };
        }

        public Guid Id { get; set; }
        public string ApplicationVersion { get; set; }
        public string BootloaderVersion { get; set; }
        public string CommunicationProcessorVersion { get; set; }
        public string GraphicsVersion { get; set; }
        public string AudioVersion { get; set; }
        public PelbeNo.Common.Enums.DeviceType DeviceType { get; set; }
        public string InfraredAddress { get; set; }
        public DateTime LastUpdated { get; set; }
        public string Name { get; set; }
        public string ZigbeeAddress { get; set; }
        public string ZigbeeChannel { get; set; }
        public string RfidAddress { get; set; }
        public string MacAddress { get; set; }
        public string Rs485Address { get; set; }
        public Guid EquipmentGroupId { get; set; }
        public Guid FacilityId { get; set; }
        public long? Mileage { get; set; }
        public double? RfidAntennaPower { get; set; }
        public PelbeNo.Common.Interfaces.RfidMode RfidMode { get; set; }
        public short LocalId { get; set; }
    }
}
