/*
 * Carries only the display fields of a device being loaded: type, player name, loading status,
 * Zigbee address and host device name. Every Get method and IsRolePlayerModeNotNormal throws
 * NotSupportedException, so code that needs ammo, health, respawn, team or role data has to use
 * another ILoadableDevice. The remaining settable properties are plain storage and are not filled
 * by the copying constructor. Equality and hashing go by ZigbeeAddress alone.
 */
using System;
using System.Collections.Generic;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Interfaces;

namespace TalroDor.Mobile.Common.Data
{
    public class LoadableMobileDevice : ILoadableDevice
    {
        public LoadableMobileDevice() { }

        /// <summary>
        /// Copies five fields; all other properties keep their defaults, such as false, zero or
        /// null.
        /// </summary>
        public LoadableMobileDevice(ILoadableDevice device)
        {
            DeviceType = device.DeviceType;
            PlayerName = device.PlayerName;
            Status = device.Status;
            ZigbeeAddress = device.ZigbeeAddress;
            HostDeviceName = device.HostDeviceName;
        }

        public DeviceType DeviceType { get; set; }
        public string PlayerName { get; set; }
        public HostDeviceLoadingStatus? Status { get; set; }
        public string ZigbeeAddress { get; set; }

        public string HostDeviceName { get; set; }

        /// <summary>
        /// Throws NotSupportedException, as every Get method below does, so callers must not ask
        /// this type for load settings.
        /// </summary>
        public short GetAmmoValue()
        {
            throw new NotSupportedException();
        }

        public IHostDeviceAmmo GetHostDeviceAmmoSettings(byte dbMagazineCapacity)
        {
            throw new NotSupportedException();
        }

        public byte GetMagazineAmmoValue()
        {
            throw new NotSupportedException();
        }

        public int GetAutoRespawnDurationMilliseconds()
        {
            throw new NotSupportedException();
        }

        public UInt32 GetAutoShootMilliseconds()
        {
            throw new NotSupportedException();
        }

        public short GetHealth()
        {
            throw new NotSupportedException();
        }

        public short GetRespawnHealth()
        {
            throw new NotSupportedException();
        }

        public byte GetMaxRespawnCount()
        {
            throw new NotSupportedException();
        }

        public byte GetTeamNumber()
        {
            throw new NotSupportedException();
        }

        public TeamColor GetTeamColor()
        {
            throw new NotSupportedException();
        }

        public bool IsMedic { get; set; }

        public bool IsRolePlayerModeNotNormal()
        {
            throw new NotSupportedException();
        }

        public GunOutputMode GunOutputMode { get; set; }
        public bool EnableSmgEasyReload { get; set; }
        public bool Ignore { get; set; }
        public IEnumerable<ISlaveDevice> SlaveDeviceShooters { get; set; }
        public bool IsSmartDevice { get; set; }
        public short GunId { get; set; }
        public short Index { get; set; }
        public bool IsReloadingMission { get; set; }
        public int DeviceRequestAttempts { get; set; }
        public bool CanStartDead { get; set; }

        /// <summary>
        /// Uses ordinal string comparison; two devices with null addresses count as equal.
        /// </summary>
        protected bool Equals(LoadableMobileDevice other)
        {
            return string.Equals(this.ZigbeeAddress, other.ZigbeeAddress);
        }

        public override bool Equals(object obj)
        {
            if(ReferenceEquals(null, obj))
            {
                return false;
            }

            if(ReferenceEquals(this, obj))
            {
                return true;
            }

            // Requires the exact same runtime type, so a derived instance never equals a base one.
            if(obj.GetType() != this.GetType())
            {
                return false;
            }

            return this.Equals((LoadableMobileDevice) obj);
        }

        public override int GetHashCode()
        {
            // A null address hashes to 0, keeping two null-address devices, which are equal, on
            // the same hash.
            return this.ZigbeeAddress?.GetHashCode() ?? 0;
        }
    }
}
