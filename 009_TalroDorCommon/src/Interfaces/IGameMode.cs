/*
 * Read-only description of a game mode: timing, friendly fire, winning rule, category and type. It
 * also exposes its teams, and each team lists its roles.
 */
using System;
using System.Collections.Generic;
using PelbeNo.Common.Enums;

namespace TalroDor.Common.Interfaces
{
    public interface IGameMode
    {
        Guid Id { get; }
        string Name { get; }
        bool CanEdit { get; }
        bool FriendlyFire { get; }
        int MatchDuration { get; }
        int MatchCountDown { get; }
        WinningMode WinningMode { get; }
        GameModeCategory Category { get; }
        GameModeType Type { get; }
        bool ShowTeamName { get; }
        string Description { get; }
        ICollection<IGameModeTeam> GameModeTeams { get; }
    }
}
