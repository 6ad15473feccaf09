/*
 * Records a team role as it was played: the device limits, device types, health, respawn and ammo
 * settings, and the host devices that played it. MatchHostDevice reads its starting and respawn
 * health, respawn time, respawn limit, player mode and role type from the role it belongs to, so
 * every device of a role shares these values. The copy constructor carries only scalars and keys,
 * and the caller saves the devices on their own.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using TalroDor.Web.Common.Attributes;
using PelbeNo.Common.Enums;

namespace TalroDor.Data
{
    /// <summary>
    /// A role of a match team (table dbo.MatchTeamRoles): the game mode role's settings as they were
    /// played, and the host devices that played it.
    /// </summary>
    public class MatchTeamRole
    {
        /// <summary>
        /// A new role gets a fresh id and an empty device list, so devices can be added straight
        /// away without a null check.
        /// </summary>
        public MatchTeamRole()
        {
            Id = Guid.NewGuid();
            MatchHostDevices = new List<MatchHostDevice>();
        }

        /// <summary>
        /// Copies the scalar fields and ids only; the host devices are saved apart by the caller.
        /// </summary>
        public MatchTeamRole(MatchTeamRole matchTeamRole)
        {
            // The copy keeps the same id, so it stands for the same stored role and not a new one.
            Id = matchTeamRole.Id;
            MatchTeamId = matchTeamRole.MatchTeamId;
            GameModeTeamRoleId = matchTeamRole.GameModeTeamRoleId;
            Name = matchTeamRole.Name;
            MinimumDevices = matchTeamRole.MinimumDevices;
            MaximumDevices = matchTeamRole.MaximumDevices;
            AutoFill = matchTeamRole.AutoFill;
            HostDeviceTypes = matchTeamRole.HostDeviceTypes;
            Health = matchTeamRole.Health;
            AutoRespawnDuration = matchTeamRole.AutoRespawnDuration;
            MaximumRespawns = matchTeamRole.MaximumRespawns;
            Ammo = matchTeamRole.Ammo;
            PlayerMode = matchTeamRole.PlayerMode;
            RoleType = matchTeamRole.RoleType;
        }

        [Key]
        public Guid Id { get; set; }

        [ForeignKey(nameof(MatchTeam))]
        public Guid MatchTeamId { get; set; }
        public virtual MatchTeam MatchTeam { get; set; }

        /// <summary>
        /// Nullable, so a role can be stored with no game mode role linked to it.
        /// </summary>
        [ForeignKey(nameof(GameModeTeamRole))]
        public Guid? GameModeTeamRoleId { get; set; }
        public virtual GameModeTeamRole GameModeTeamRole { get; set; }

        [RequiredLocalized]
        public string Name { get; set; }
        /// <summary>
        /// MinimumDevices and MaximumDevices are copied as they are; nothing here checks that the
        /// minimum is at most the maximum.
        /// </summary>
        public short MinimumDevices { get; set; }
        public short MaximumDevices { get; set; }
        public bool AutoFill { get; set; }
        public HostDeviceTypes HostDeviceTypes { get; set; }
        /// <summary>
        /// MatchHostDevice hands out this one value as both its starting and its respawn health.
        /// </summary>
        public short Health { get; set; }
        /// <summary>
        /// MatchHostDevice exposes this value as its respawn time.
        /// </summary>
        public short AutoRespawnDuration { get; set; }
        /// <summary>
        /// MatchHostDevice's MaxRespawns setter writes here with a cast to short, so setting it
        /// through one device changes the limit for every device of the role, and a value above the
        /// short range wraps.
        /// </summary>
        public short MaximumRespawns { get; set; }
        /// <summary>
        /// Nullable, so a role can be stored with no ammo amount at all.
        /// </summary>
        public short? Ammo { get; set; }
        public HostDevicePlayerMode PlayerMode { get; set; }
        public RoleType RoleType { get; set; }

        public virtual ICollection<MatchHostDevice> MatchHostDevices { get; set; }
    }
}
