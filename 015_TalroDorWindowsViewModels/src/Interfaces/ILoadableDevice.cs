/*
 * Describes a device as it is loaded into a match: its 10-bit id, type, Zigbee address and names,
 * plus per-device game values such as health, ammo, respawn and team number. Status is the only
 * settable member and may be null.
 */
using TalroDor.Windows.ViewModels.Enums;
using TalroDor.Common.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace TalroDor.Windows.ViewModels.Interfaces
{
    public interface ILoadableDevice
    {
        short Assigned10BitId { get; }

        DeviceType DeviceType { get; }

        string PlayerName { get; }

        HostDeviceLoadingStatus? Status { get; set; }

        string ZigbeeAddress { get; }

        string HostDeviceName { get; }

        short GetAmmoValue();

        int GetAutoRespawnDurationMilliseconds();

        uint GetAutoShootMilliseconds();

        short GetHealth();

        uint GetMaxRespawnCount();

        byte GetTeamNumber();

        bool IsMedic();

        bool IsRolePlayerModeNotNormal();

        GunOutputMode GunOutputMode { get; }

        bool Ignore { get; }
    }
}
