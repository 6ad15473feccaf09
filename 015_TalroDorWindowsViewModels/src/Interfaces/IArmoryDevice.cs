/*
 * Describes one armory device record as the view models see it: its identity and facility, the
 * group it belongs to, hardware addresses for several links and the firmware versions it reports.
 * DeviceName and PlayerName are the only members settable through this interface; all others are
 * read-only here.
 */
using System;
using TalroDor.Windows.ViewModels.Enums;
using TalroDor.Common.Enums;
using PelbeNo.Common.Enums;

namespace TalroDor.Windows.ViewModels.Interfaces
{
    public interface IArmoryDevice
    {
        string ApplicationVersion { get; }

        Guid ArmoryDeviceGroupId { get; }

        string AudioVersion { get; }

        /// <summary>
        /// BarracksId is nullable, unlike ArmoryDeviceGroupId, so a device always carries a group
        /// id value but may have no BarracksId.
        /// </summary>
        Guid? BarracksId { get; }

        string BootloaderVersion { get; }

        string CommunicationProcessorVersion { get; }

        Guid? CustomGameModeTeamRoleId { get; }

        string DeviceName { get; set; }

        DeviceType DeviceType { get; }

        Guid FacilityId { get; }

        Guid? GameModeTeamRoleId { get; }

        string GraphicsVersion { get; }

        Guid? HighVolumeGameModeTeamRoleId { get; }

        Guid Id { get; }

        string InfraredAddress { get; }

        bool IsShootingGalleryEquipment { get; }

        DateTime? LastUpdated { get; }

        string MacAddress { get; }

        long? Mileage { get; }

        string PlayerName { get; set; }

        string RfidAddress { get; }

        string Rs485Address { get; }

        short ShootingGalleryTeamColorId { get; }

        int? TargetOrder { get; }

        TargetType? TargetType { get; }

        string ZigbeeAddress { get; }

        string ZigbeeChannel { get; }
    }
}
