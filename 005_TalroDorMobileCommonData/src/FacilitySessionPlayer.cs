/*
 * Represents a player booked into a facility session, with the host device they carry and the
 * phone connection linked to them. The copying constructor stores the device type twice: as the
 * raw short id and as the DeviceType enum cast from it. The transport subclass adds an optional
 * role assignment that the copy does not fill.
 */
using TalroDor.Common.Interfaces;
using System;
using PelbeNo.Common.Enums;

namespace TalroDor.Mobile.Common.Data
{
    public class FacilitySessionPlayer : IFacilitySessionPlayer
    {
        public FacilitySessionPlayer() { }

        public FacilitySessionPlayer(IFacilitySessionPlayer player)
        {
            Id = player.Id;
            Name = player.Name;
            FacilitySessionTeamId = player.FacilitySessionTeamId;
            HostAddress = player.HostAddress;
            HostDeviceTypeId = player.HostDeviceTypeId;
            // A plain cast from the short id; an id with no matching DeviceType member still casts
            // and yields an unnamed enum value.
            HostDeviceType = (DeviceType) player.HostDeviceTypeId;
            HostDeviceName = player.HostDeviceName;
            PhoneConnectionId = player.PhoneConnectionId;
        }

        public Guid Id { get; set; }
        public string Name { get; set; }
        public Guid? FacilitySessionTeamId { get; set; }
        public string HostAddress { get; set; }
        public short HostDeviceTypeId { get; set; }
        public DeviceType HostDeviceType { get; set; }
        public string HostDeviceName { get; set; }
        public string PhoneConnectionId { get; set; }
    }

    public class FacilitySessionPlayerTransportModel : FacilitySessionPlayer
    {
        public FacilitySessionPlayerTransportModel() { }

        public FacilitySessionPlayerTransportModel(IFacilitySessionPlayer player) : base(player) { }

        /// <summary>
        /// Null means no role; neither constructor sets it.
        /// </summary>
        public Guid? AssignedRoleId { get; set; }
    }
}
