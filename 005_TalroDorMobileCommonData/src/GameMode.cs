/*
 * Holds a game mode's settings and its teams. The copying constructor copies the scalar settings
 * and makes a deep copy of the teams by building a GameModeTeam for each, which in turn builds its
 * roles. The IGameMode view of the teams is a new list of the same objects on each read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalroDor.Common.Interfaces;
using PelbeNo.Common.Enums;

namespace TalroDor.Mobile.Common.Data
{
    public class GameMode : IGameMode
    {
        public GameMode() { }

        public GameMode(IGameMode gameMode)
        {
            Id = gameMode.Id;
            Name = gameMode.Name;
            CanEdit = gameMode.CanEdit;
            FriendlyFire = gameMode.FriendlyFire;
            MatchDuration = gameMode.MatchDuration;
            MatchCountDown = gameMode.MatchCountDown;
            WinningMode = gameMode.WinningMode;
            Category = gameMode.Category;
            Type = gameMode.Type;
            ShowTeamName = gameMode.ShowTeamName;
            Description = gameMode.Description;
            // A null GameModeTeams on the source throws ArgumentNullException from Select; an
            // empty collection gives an empty list.
            GameModeTeams = new List<GameModeTeam>(gameMode.GameModeTeams.Select(t => new GameModeTeam(t)));
        }


        public Guid Id { get; set; }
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
        public ICollection<GameModeTeam> GameModeTeams { get; set; }

        /// <summary>
        /// Each read makes a new list, so adding to or removing from it does not change
        /// GameModeTeams, though the team objects are shared.
        /// </summary>
        ICollection<IGameModeTeam> IGameMode.GameModeTeams => GameModeTeams.Select(x => (IGameModeTeam) x).ToList();
    }
}
