/*
 * Holds one team of a game mode, with its device limits, color and roles. The copying constructor
 * looks up the display name through DynamicResourceManager using the source Name as the key, then
 * builds each role, handing it that looked-up name as the team name.
 */
using TalroDor.Common.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Mobile.Common.Data
{
    public class GameModeTeam : IGameModeTeam
    {
        public GameModeTeam() { }

        public GameModeTeam(IGameModeTeam team)
        {
            Id = team.Id;
            GameModeId = team.GameModeId;
            // Stores the looked-up string, not the source Name.
            Name = DynamicResourceManager.GetString(team.Name);
            DisplayType = team.DisplayType;
            MinimumDevices = team.MinimumDevices;
            MaximumDevices = team.MaximumDevices;
            Color = team.Color;
            // Must run after Name is set, because each role receives this.Name; moving it earlier
            // would pass null team names. A null source role collection throws from Select.
            GameModeTeamRoles = new List<GameModeTeamRole>(team.GameModeTeamRoles.Select(r => new GameModeTeamRole(r, this.Name)));
        }

        #region Properties

        public Guid Id { get; set; }

        public Guid GameModeId { get; set; }

        public string Name { get; set; }

        public GameModeTeamDisplayType DisplayType { get; set; }

        public short MinimumDevices { get; set; }

        public short MaximumDevices { get; set; }

        public TeamColor Color { get; set; }

        public ICollection<GameModeTeamRole> GameModeTeamRoles { get; set; }
        /// <summary>
        /// A new list of the same role objects is built on each read.
        /// </summary>
        ICollection<IGameModeTeamRole> IGameModeTeam.GameModeTeamRoles => GameModeTeamRoles.Select(x => (IGameModeTeamRole) x).ToList();

        #endregion
    }
}
