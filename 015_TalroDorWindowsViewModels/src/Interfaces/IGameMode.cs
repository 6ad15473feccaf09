/*
 * Describes a game mode: its name, winning mode, category, type, match duration and countdown,
 * friendly fire setting, teams and a tree of rules. Description is the only settable member, and
 * CanEdit is a read-only flag.
 */
using System;
using System.Collections.Generic;
using TalroDor.Windows.ViewModels.Enums;
using TalroDor.Common.Enums;
using PelbeNo.Common.Enums;

namespace TalroDor.Windows.ViewModels.Interfaces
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

        IEnumerable<IGameModeTeam> Teams { get; }

        bool ShowTeamName { get; }

        string Description { get; set; }

        IEnumerable<IGameModeRule> Rules { get; }
    }
}
