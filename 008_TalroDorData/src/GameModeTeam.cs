/*
 * Defines one team of a game mode: its name, display type, color, device limits and roles.
 * UpdateDetails copies those settings from any IGameModeTeam and leaves Id, GameModeId and the
 * roles as they are.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using TalroDor.Common.Interfaces;
using TalroDor.Web.Common.Attributes;
using PelbeNo.Common.Enums;

namespace TalroDor.Data
{
	public class GameModeTeam : IGameModeTeam
	{
		public GameModeTeam()
		{
			Id = Guid.NewGuid();
		}

		#region Public Properties 

		[Key]
		public Guid Id { get; set; }

		[ForeignKey(nameof(GameMode))]
		public Guid GameModeId { get; set; }

		public GameMode GameMode { get; set; }

		[RequiredLocalized]
		public string Name { get; set; }
		public GameModeTeamDisplayType DisplayType { get; set; }
		public short MinimumDevices { get; set; }
		public short MaximumDevices { get; set; }
		public TeamColor Color { get; set; }
        #endregion 

		#region Virtual Properties 
		public virtual ICollection<GameModeTeamRole> GameModeTeamRoles { get; set; }
        /// <summary>
        /// Projects to a new list on each read, so changes to the returned list don't reach
        /// GameModeTeamRoles; a null collection throws.
        /// </summary>
        ICollection<IGameModeTeamRole> IGameModeTeam.GameModeTeamRoles => GameModeTeamRoles.Select(x => (IGameModeTeamRole)x).ToList();

        #endregion Virtual Properties 

        #region Public Methods 
        public void UpdateDetails(IGameModeTeam team)
        {
			Color = team.Color;
            DisplayType = team.DisplayType;
            MaximumDevices = team.MaximumDevices;
            MinimumDevices = team.MinimumDevices;
            Name = team.Name;
        }        
        #endregion Public
    }
}
