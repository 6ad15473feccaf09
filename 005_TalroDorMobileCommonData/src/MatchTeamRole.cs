/*
 * Copies one role of a match team into a settable object used inside MatchTeam, including its host
 * devices wrapped as MatchHostDevice.
 */
using TalroDor.Common.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Enums;

namespace TalroDor.Mobile.Common.Data
{
    public class MatchTeamRole : IMatchTeamRole
    {
        public MatchTeamRole() { }
        public MatchTeamRole(IMatchTeamRole role)
        {
            Name = role.Name;
            GameModeTeamRoleId = role.GameModeTeamRoleId;
            Health = role.Health;
            MaximumRespawns = role.MaximumRespawns;
           PlayerMode = role.PlayerMode;
            RoleType = role.RoleType;
            GameModeType = role.GameModeType;
            // This projection is deferred, so each enumeration of HostDevices creates new
            // MatchHostDevice copies from role.HostDevices, and changes made to those copies are
            // not kept.
            HostDevices = role.HostDevices.Select(x => new MatchHostDevice(x));
        }
        public string Name { get; set; }
        public Guid GameModeTeamRoleId { get; set; }
        public short Health { get; set; }
        public short MaximumRespawns { get; set; }
        public HostDevicePlayerMode PlayerMode { get; set; }
        public RoleType RoleType { get; set; }
        public GameModeType GameModeType { get; set; }
        public IEnumerable<MatchHostDevice> HostDevices { get; set; }

        /// <summary>
        /// Explicit implementation that exposes the concrete devices through the IMatchHostDevice
        /// element type the interface requires.
        /// </summary>
        IEnumerable<IMatchHostDevice> IMatchTeamRole.HostDevices => HostDevices.Select(x => x);
    }
}
