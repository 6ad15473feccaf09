/*
 * Builds IArmoryDevice objects in one of two ways: from a SerializableEquipment server response,
 * or by copying an existing device under a different facility. Both From overloads fill the same
 * group of fields through object initializers, which can reach the private setters because they
 * run inside the class. Neither path sets the role ids, the target fields, the shooting-gallery
 * fields or PlayerName, so those keep their type defaults of null, false or zero.
 */
using System;
using TalroDor.Web.Data.Models;
using TalroDor.Windows.ViewModels.Enums;
using TalroDor.Common.Enums;
using TalroDor.Windows.ViewModels.Interfaces;
using PelbeNo.Common.Enums;

namespace TalroDor.Windows.ViewModels
{
    public class ArmoryDeviceFactory : IArmoryDevice
    {
        /// <summary>
        /// The result's Id comes from the caller's armoryDeviceId, not from the response. The
        /// response's own Id is kept as BarracksId, and its EquipmentGroupId becomes
        /// ArmoryDeviceGroupId. For example, a response with Id A passed with armoryDeviceId B
        /// yields a device with Id B and BarracksId A.
        /// </summary>
        public static IArmoryDevice From(SerializableEquipment findDeviceResponse, Guid armoryDeviceId)
        {
            var armoryDevice = new ArmoryDeviceFactory
            {
                Id = armoryDeviceId,
                BarracksId = findDeviceResponse.Id,
                FacilityId = findDeviceResponse.FacilityId,
                DeviceName = findDeviceResponse.Name,
                DeviceType = findDeviceResponse.DeviceType,
                LastUpdated = findDeviceResponse.LastUpdated,
                ZigbeeAddress = findDeviceResponse.ZigbeeAddress,
                ZigbeeChannel = findDeviceResponse.ZigbeeChannel,
                InfraredAddress = findDeviceResponse.InfraredAddress,
                MacAddress = findDeviceResponse.MacAddress,
                Rs485Address = findDeviceResponse.Rs485Address,
                RfidAddress = findDeviceResponse.RfidAddress,
                ArmoryDeviceGroupId = findDeviceResponse.EquipmentGroupId,
                ApplicationVersion = findDeviceResponse.ApplicationVersion,
                BootloaderVersion = findDeviceResponse.BootloaderVersion,
                CommunicationProcessorVersion = findDeviceResponse.CommunicationProcessorVersion,
                GraphicsVersion = findDeviceResponse.GraphicsVersion,
                AudioVersion = findDeviceResponse.AudioVersion,
                Mileage = findDeviceResponse.Mileage
            };
            return armoryDevice;
        }

        /// <summary>
        /// Builds a new object rather than changing the source. Every field the other From sets is
        /// copied from armoryDevice, except FacilityId, which takes the facilityId argument. Values
        /// the source holds in fields outside that group, such as role ids, TargetType or
        /// PlayerName, are not carried over to the copy.
        /// </summary>
        public static IArmoryDevice From(IArmoryDevice armoryDevice, Guid facilityId)
        {
            var deviceCopy = new ArmoryDeviceFactory
            {
                Id = armoryDevice.Id,
                BarracksId = armoryDevice.BarracksId,
                FacilityId = facilityId,
                DeviceName = armoryDevice.DeviceName,
                DeviceType = armoryDevice.DeviceType,
                LastUpdated = armoryDevice.LastUpdated,
                ZigbeeAddress = armoryDevice.ZigbeeAddress,
                ZigbeeChannel = armoryDevice.ZigbeeChannel,
                InfraredAddress = armoryDevice.InfraredAddress,
                MacAddress = armoryDevice.MacAddress,
                Rs485Address = armoryDevice.Rs485Address,
                RfidAddress = armoryDevice.RfidAddress,
                ArmoryDeviceGroupId = armoryDevice.ArmoryDeviceGroupId,
                ApplicationVersion = armoryDevice.ApplicationVersion,
                BootloaderVersion = armoryDevice.BootloaderVersion,
                CommunicationProcessorVersion = armoryDevice.CommunicationProcessorVersion,
                GraphicsVersion = armoryDevice.GraphicsVersion,
                AudioVersion = armoryDevice.AudioVersion,
                Mileage = armoryDevice.Mileage
            };
            return deviceCopy;
        }

        public Guid ArmoryDeviceGroupId { get; private set; }

        public string ApplicationVersion { get; private set; }

        public string AudioVersion { get; private set; }

        public Guid? BarracksId { get; private set; }

        public string BootloaderVersion { get; private set; }

        public string CommunicationProcessorVersion { get; private set; }

        /// <summary>
        /// Neither From assigns this id, nor GameModeTeamRoleId or HighVolumeGameModeTeamRoleId, so
        /// all three stay null on objects built here.
        /// </summary>
        public Guid? CustomGameModeTeamRoleId { get; private set; }

        /// <summary>
        /// DeviceName and PlayerName are the only properties with public setters, so they are the
        /// only ones callers can change after From returns.
        /// </summary>
        public string DeviceName { get; set; }

        public DeviceType DeviceType { get; private set; }

        public Guid FacilityId { get; private set; }

        public Guid? GameModeTeamRoleId { get; private set; }

        public string GraphicsVersion { get; private set; }

        public Guid? HighVolumeGameModeTeamRoleId { get; private set; }

        public Guid Id { get; private set; }

        public string InfraredAddress { get; private set; }

        /// <summary>
        /// Not set by either From, so it stays false and ShootingGalleryTeamColorId stays 0.
        /// </summary>
        public bool IsShootingGalleryEquipment { get; private set; }

        public DateTime? LastUpdated { get; private set; }

        public string MacAddress { get; private set; }

        public long? Mileage { get; private set; }

        public string PlayerName { get; set; }

        public string RfidAddress { get; private set; }

        public string Rs485Address { get; private set; }

        public short ShootingGalleryTeamColorId { get; private set; }

        /// <summary>
        /// TargetOrder and TargetType are also left unassigned and stay null.
        /// </summary>
        public int? TargetOrder { get; private set; }

        public TargetType? TargetType { get; private set; }

        public string ZigbeeAddress { get; private set; }

        public string ZigbeeChannel { get; private set; }
    }
}
