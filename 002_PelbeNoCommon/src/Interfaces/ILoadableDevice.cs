/*
 * Describes a device that can be loaded with game settings: read-only identity and configuration,
 * getters for ammo, health, respawn, timing and team values, and a few members callers can set
 * (Status, GunId, Index, IsReloadingMission, DeviceRequestAttempts).
 */
using System.Collections.Generic;
using PelbeNo.Common.Enums;

namespace PelbeNo.Common.Interfaces
{
    public interface ILoadableDevice
    {
        DeviceType DeviceType { get; }
        string PlayerName { get; }
        HostDeviceLoadingStatus? Status { get; set; }
        string ZigbeeAddress { get; }
        string HostDeviceName { get; }
        short GetAmmoValue();
        /// <summary>
        /// Takes a magazine capacity as a byte and returns full ammo settings, whose counts use the
        /// wider short and ushort types.
        /// </summary>
        IHostDeviceAmmo GetHostDeviceAmmoSettings(byte dbMagazineCapacity);
        byte GetMagazineAmmoValue();
        int GetAutoRespawnDurationMilliseconds();
        uint GetAutoShootMilliseconds();
        short GetHealth();
        short GetRespawnHealth();
        byte GetMaxRespawnCount();
        byte GetTeamNumber();
        TeamColor GetTeamColor();
        bool IsMedic { get; }
        bool IsRolePlayerModeNotNormal();
        GunOutputMode GunOutputMode { get; }
        bool EnableSmgEasyReload { get; }
        bool Ignore { get; }
        IEnumerable<ISlaveDevice> SlaveDeviceShooters { get; }
        bool IsSmartDevice { get; }
        short GunId { get; set; }
        short Index { get; set; }
        bool IsReloadingMission { get; set; }
        int DeviceRequestAttempts { get; set; }
        bool CanStartDead { get; }
    }
}
