/*
 * Defines a role within a game mode team: device limits, auto-fill, host device types, health,
 * respawn settings, optional ammo, player mode and role type. UpdateDetails copies all eleven of
 * those settings from any IGameModeTeamRole and leaves Id and the team link unchanged.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using TalroDor.Common.Interfaces;
using TalroDor.Web.Common.Attributes;
using PelbeNo.Common.Enums;

namespace TalroDor.Data
{
	public class GameModeTeamRole : IGameModeTeamRole
	{
		public GameModeTeamRole()
		{
			Id = Guid.NewGuid();
		}

		#region Public Properties 

		[Key]
		public Guid Id { get; set; }

		[ForeignKey(nameof(GameModeTeam))]
		public Guid? GameModeTeamId { get; set; }

		public virtual GameModeTeam GameModeTeam { get; set; }

		[RequiredLocalized]
		public string Name { get; set; }
		public short MinimumDevices { get; set; }
		public short MaximumDevices { get; set; }
		public bool AutoFill { get; set; }
		public HostDeviceTypes HostDeviceTypes { get; set; }
		public short Health { get; set; }
		public short AutoRespawnDuration { get; set; }
		public short MaximumRespawns { get; set; }
		/// <summary>
		/// Unlike the other counters this is nullable, and UpdateDetails copies a null as null.
		/// </summary>
		public short? Ammo { get; set; }
		public HostDevicePlayerMode PlayerMode { get; set; }
		public RoleType RoleType { get; set; }
		#endregion

		#region Public Methods 

		public void UpdateDetails(IGameModeTeamRole role)
		{
			Ammo = role.Ammo;
			AutoFill = role.AutoFill;
			AutoRespawnDuration = role.AutoRespawnDuration;
			Health = role.Health;
			HostDeviceTypes = role.HostDeviceTypes;
			MaximumDevices = role.MaximumDevices;
			MaximumRespawns = role.MaximumRespawns;
			MinimumDevices = role.MinimumDevices;
			Name = role.Name;
			PlayerMode = role.PlayerMode;
			RoleType = role.RoleType;
		}

		#endregion Public Methods 
	}
}
