/*
 * Describes one team in a game mode: its color, display type, minimum and maximum device counts
 * and its roles. GameModeId links the team back to its game mode.
 */
using System;
using System.Collections.Generic;
using PelbeNo.Common.Enums;
using TalroDor.Common.Interfaces;

namespace TalroDor.Windows.ViewModels.Interfaces
{
    public interface IGameModeTeam
    {
        Guid Id { get; }

        Guid GameModeId { get; }

        string Name { get; }

        GameModeTeamDisplayType DisplayType { get; }

        short MinimumDevices { get; }

        short MaximumDevices { get; }

        TeamColor Color { get; }

        IEnumerable<IGameModeTeamRole> Roles { get; }
    }
}
