/*
 * Read view of a piece of armory hardware: identity, group and facility ids, firmware component
 * versions, radio and bus addresses, team role ids and shooting gallery placement. Only DeviceName
 * and PlayerName can be set through the interface; every other member is get-only.
 */
using System;
using PelbeNo.Common.Enums;

namespace TalroDor.Common.Interfaces
{
    public interface IArmoryDevice
    {
        Guid Id { get; }
        Guid ArmoryDeviceGroupId { get; }
        string ApplicationVersion { get; }
        string AudioVersion { get; }
        string BootloaderVersion { get; }
        string CommunicationProcessorVersion { get; }
        /// <summary>
        /// The role ids are independent: a device can have a role for normal, custom and
        /// high-volume modes at once, or none.
        /// </summary>
        Guid? CustomGameModeTeamRoleId { get; }
        Guid? GameModeTeamRoleId { get; }
        Guid? HighVolumeGameModeTeamRoleId { get; }
        Guid? BarracksId { get; }
        string DeviceName { get; set; }
        DeviceType DeviceType { get; }
        Guid FacilityId { get; }
        string GraphicsVersion { get; }
        string InfraredAddress { get; }
        bool IsShootingGalleryEquipment { get; }
        /// <summary>
        /// LastUpdated, Mileage and TargetOrder are nullable, so callers must handle a missing
        /// value rather than assume zero or a default date.
        /// </summary>
        DateTime? LastUpdated { get; }
        string MacAddress { get; }
        long? Mileage { get; }
        string PlayerName { get; set; }
        string RfidAddress { get; }
        string Rs485Address { get; }
        /// <summary>
        /// Unlike the other optional values this is a plain short, so an unset color cannot be told
        /// apart from 0.
        /// </summary>
        short ShootingGalleryTeamColorId { get; }
        int? TargetOrder { get; }
        TargetType? TargetType { get; }
        string ZigbeeAddress { get; }
        string ZigbeeChannel { get; }
    }
}
