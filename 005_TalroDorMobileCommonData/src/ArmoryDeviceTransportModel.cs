/*
 * Carries one armory device's identity, firmware versions, addresses and role links between the
 * phone app and the hub. The copying constructor takes a snapshot of any IArmoryDevice into this
 * concrete type. Equality and hashing look only at Id, so two snapshots of the same device count
 * as equal even when their other fields differ. ToString gives DeviceName, which lets a list of
 * these show device names directly.
 */
using TalroDor.Common.Interfaces;
using System;
using PelbeNo.Common.Enums;

namespace TalroDor.Mobile.Common.Data
{
    public class ArmoryDeviceTransportModel : IArmoryDevice
    {
        public ArmoryDeviceTransportModel() { }

        /// <summary>
        /// Copies field by field from the given device; a null argument throws
        /// NullReferenceException at the first read. AssignedRoleId is not set here and keeps
        /// Guid.Empty until a caller assigns it.
        /// </summary>
        public ArmoryDeviceTransportModel(IArmoryDevice armoryDevice)
        {
            Id = armoryDevice.Id;
            ArmoryDeviceGroupId = armoryDevice.ArmoryDeviceGroupId;

            ApplicationVersion = armoryDevice.ApplicationVersion;
            AudioVersion = armoryDevice.AudioVersion;
            BootloaderVersion = armoryDevice.BootloaderVersion;
            CommunicationProcessorVersion = armoryDevice.CommunicationProcessorVersion;
            BarracksId = armoryDevice.BarracksId;
            DeviceType = armoryDevice.DeviceType;
            DeviceName = armoryDevice.DeviceName;
            FacilityId = armoryDevice.FacilityId;
            GraphicsVersion = armoryDevice.GraphicsVersion;
            InfraredAddress = armoryDevice.InfraredAddress;
            LastUpdated = armoryDevice.LastUpdated;
            MacAddress = armoryDevice.MacAddress;
            Mileage = armoryDevice.Mileage;
            PlayerName = armoryDevice.PlayerName;
            RfidAddress = armoryDevice.RfidAddress;
            Rs485Address = armoryDevice.Rs485Address;
            TargetOrder = armoryDevice.TargetOrder;
            TargetType = armoryDevice.TargetType;
            ZigbeeAddress = armoryDevice.ZigbeeAddress;
            ZigbeeChannel = armoryDevice.ZigbeeChannel;
            CustomGameModeTeamRoleId = armoryDevice.CustomGameModeTeamRoleId;
            GameModeTeamRoleId = armoryDevice.GameModeTeamRoleId;
            HighVolumeGameModeTeamRoleId = armoryDevice.HighVolumeGameModeTeamRoleId;
            IsShootingGalleryEquipment = armoryDevice.IsShootingGalleryEquipment;
            ShootingGalleryTeamColorId = armoryDevice.ShootingGalleryTeamColorId;
        }

        public Guid Id { get; set; }
        public Guid ArmoryDeviceGroupId { get; set; }
        public string ApplicationVersion { get; set; }
        public string AudioVersion { get; set; }
        public string BootloaderVersion { get; set; }
        public string CommunicationProcessorVersion { get; set; }
        public Guid? BarracksId { get; set; }
        public string DeviceName { get; set; }
        public DeviceType DeviceType { get; set; }
        public Guid FacilityId { get; set; }
        public string GraphicsVersion { get; set; }
        public string InfraredAddress { get; set; }
        public DateTime? LastUpdated { get; set; }
        public string MacAddress { get; set; }
        public long? Mileage { get; set; }
        public string PlayerName { get; set; }
        public string RfidAddress { get; set; }
        public string Rs485Address { get; set; }
        public int? TargetOrder { get; set; }
        public TargetType? TargetType { get; set; }
        public string ZigbeeAddress { get; set; }
        public string ZigbeeChannel { get; set; }
        /// <summary>
        /// Not filled by the copying constructor; it stays Guid.Empty until assigned.
        /// </summary>
        public Guid AssignedRoleId { get; set; }
        public Guid? CustomGameModeTeamRoleId { get; set; }
        public Guid? GameModeTeamRoleId { get; set; }
        public Guid? HighVolumeGameModeTeamRoleId { get; set; }
        public bool IsShootingGalleryEquipment { get; set; }
        public short ShootingGalleryTeamColorId { get; set; }


        /// <summary>
        /// Returns null when DeviceName is unset.
        /// </summary>
        public override string ToString()
        {
            return DeviceName;
        }

        /// <summary>
        /// Called only from Equals(object) after the null and type checks, so other is never null
        /// there.
        /// </summary>
        protected bool Equals(ArmoryDeviceTransportModel other)
        {
            return Id.Equals(other.Id);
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

            // An exact type match is required, so an instance of a derived class never equals a
            // base instance with the same Id.
            if(obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((ArmoryDeviceTransportModel) obj);
        }

        /// <summary>
        /// Hashes only Id, which keeps it consistent with Equals; changing Id while the object sits
        /// in a hash set or dictionary key would strand it.
        /// </summary>
        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }
    }
}
