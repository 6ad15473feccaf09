/*
 * Defines a game mode: its name, match timing, winning mode, category, type, teams, rules and an
 * optional default show. New modes start editable. UpdateDetails copies another mode's settings
 * but changes Name, FriendlyFire and WinningMode only while CanEdit is true.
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
	public class GameMode : IGameMode
	{
		public GameMode()
		{
			Id = Guid.NewGuid();
			CanEdit = true;
		}

		#region Public Properties
		[Key]
		public Guid Id { get; set; }
		[RequiredLocalized]
		public string Name { get; set; }
		public bool CanEdit { get; set; }
		public bool FriendlyFire { get; set; }
		public int MatchDuration { get; set; }
		public int MatchCountDown { get; set; }
		public WinningMode WinningMode { get; set; }
		public GameModeCategory Category { get; set; }
		public GameModeType Type { get; set; }
		public bool ShowTeamName { get; set; }
		public string Description { get; set; }

		#endregion 

		#region Virtual properties

		public virtual ICollection<GameModeTeam> GameModeTeams { get; set; }
		public virtual ICollection<GameModeRule> GameModeRules { get; set; }
        /// <summary>
        /// Builds a new list on each read, so adding to the result doesn't change GameModeTeams; a
        /// null GameModeTeams throws here.
        /// </summary>
        ICollection<IGameModeTeam> IGameMode.GameModeTeams => GameModeTeams.Select(x => (IGameModeTeam)x).ToList();
        [ForeignKey("DefaultShow")]
		public Guid? DefaultShowId { get; set; }
		public virtual Show DefaultShow { get; set; }

		#endregion Virtual Properties

		#region Public Methods 

		public void UpdateDetails(GameMode gameMode)
		{        
            if (CanEdit)
			{
				FriendlyFire = gameMode.FriendlyFire;
				Name = gameMode.Name;
				WinningMode = gameMode.WinningMode;
			}
			// Timing and the default show always update, even when CanEdit is false. A
			// DefaultShowId of Guid.Empty is stored as null, so no empty id is kept as a show
			// reference.
			DefaultShowId = gameMode.DefaultShowId == Guid.Empty ? null : gameMode.DefaultShowId;
			MatchCountDown = gameMode.MatchCountDown;
			MatchDuration = gameMode.MatchDuration;            
		}
		
		#endregion Public Methods
	}
}
