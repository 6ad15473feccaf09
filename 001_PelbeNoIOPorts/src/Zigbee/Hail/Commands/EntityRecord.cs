/*
 * Holds one device's loading record as a mutable value type that satisfies ILoadableDevice, so it
 * can be used wherever that interface is expected. No constructor is declared, so each get-only
 * property, such as DeviceType, ZigbeeAddress or IsMedic, keeps its type's default value. The
 * settable properties are plain auto-properties with no checks.
 */
using System;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Interfaces;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Commands
{
    /// <summary>
    /// Because this is a struct, assigning it to ILoadableDevice or reading it from a list gives a
    /// copy, so setting PlayerName or Status on that copy leaves the original unchanged.
    /// </summary>
    public struct EntityRecord : ILoadableDevice
    {
        public DeviceType DeviceType { get; }
        public string PlayerName { get; set; }
        /// <summary>
        /// Null means no loading status has been recorded; a default EntityRecord starts out null
        /// here.
        /// </summary>
        public HostDeviceLoadingStatus? Status { get; set; }
        public string ZigbeeAddress { get; }
        public string HostDeviceName { get; }
        public bool IsReloadingMission { get; set; }
        public byte TeamNumber { get; set; }

        public short GetAmmoValue()
        {
            throw new NotImplementedException();
        }

        public byte GetMagazineAmmoValue()
        {
            throw new NotImplementedException();
        }

        public int GetAutoRespawnDurationMilliseconds()
        {
            throw new NotImplementedException();
        }

        public uint GetAutoShootMilliseconds()
        {
            throw new NotImplementedException();
        }

        public short GetHealth()
        {
            throw new NotImplementedException();
        }

        public short GetRespawnHealth()
        {
            throw new NotImplementedException();
        }

        public byte GetMaxRespawnCount()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// dbMagazineCapacity is not read, and the result is null, so callers must be ready for no
        /// ammo settings.
        /// </summary>
        public IHostDeviceAmmo GetHostDeviceAmmoSettings(byte dbMagazineCapacity)
        {
            return null;
        }

        /// <summary>
        /// Returns the settable TeamNumber property, so a value assigned there is what this
        /// reports.
        /// </summary>
        public byte GetTeamNumber()
        {
            return TeamNumber;
        }

        public TeamColor GetTeamColor()
        {
            throw new NotImplementedException();
        }

        public bool IsMedic { get; }

        public bool IsRolePlayerModeNotNormal()
        {
            throw new NotImplementedException();
        }

        public GunOutputMode GunOutputMode { get; }
        public bool Ignore { get; }
        public System.Collections.Generic.IEnumerable<ISlaveDevice> SlaveDeviceShooters { get; set; }
        public bool IsSmartDevice { get; }
        public short GunId { get; set; }
        public short Index { get; set; }
        public int DeviceRequestAttempts { get; set; }
        public bool EnableSmgEasyReload { get; }
        public bool CanStartDead { get; }
    }
}
