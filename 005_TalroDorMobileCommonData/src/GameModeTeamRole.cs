/*
 * Holds one team role of a game mode as a plain settable object. It is either created empty or
 * filled from any IGameModeTeamRole together with a team name supplied by the caller. The copy
 * constructor reads each value the role exposes and stores it unchanged, so the object can be
 * passed on without the source behind the interface.
 */
using System;
using TalroDor.Common.Interfaces;
using PelbeNo.Common.Enums;

namespace TalroDor.Mobile.Common.Data
{
    public class GameModeTeamRole : IGameModeTeamRole
    {
        public GameModeTeamRole() { }
        /// <summary>
        /// Copies the role value by value. TeamName is the only value not taken from role, so it
        /// comes from teamName instead. A null role throws NullReferenceException on the first
        /// read.
        /// </summary>
        public GameModeTeamRole(IGameModeTeamRole role, string teamName)
        {
            Id = role.Id;
            GameModeTeamId = role.GameModeTeamId;
            Name = role.Name;
            MinimumDevices = role.MinimumDevices;
            MaximumDevices = role.MaximumDevices;
            AutoFill = role.AutoFill;
            HostDeviceTypes = role.HostDeviceTypes;
            Health = role.Health;
            AutoRespawnDuration = role.AutoRespawnDuration;
            MaximumRespawns = role.MaximumRespawns;
            Ammo = role.Ammo;
            PlayerMode = role.PlayerMode;
            RoleType = role.RoleType;
            TeamName = teamName;
        }
        public Guid Id { get; set; }
        public Guid? GameModeTeamId { get; set; }
        public string Name { get; set; }
        public short MinimumDevices { get; set; }
        public short MaximumDevices { get; set; }
        public bool AutoFill { get; set; }
        public HostDeviceTypes HostDeviceTypes { get; set; }
        public short Health { get; set; }
        public short AutoRespawnDuration { get; set; }
        public short MaximumRespawns { get; set; }
        public short? Ammo { get; set; }
        public HostDevicePlayerMode PlayerMode { get; set; }
        public RoleType RoleType { get; set; }
        public String TeamName { get; set;}
    }

   

   
}
