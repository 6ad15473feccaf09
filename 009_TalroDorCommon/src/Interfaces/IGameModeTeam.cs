/*
 * One team of a game mode, tied to it by GameModeId, with its display type, color, device limits
 * as shorts and its roles.
 */
using System;
using System.Collections.Generic;
using PelbeNo.Common.Enums;

namespace TalroDor.Common.Interfaces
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
        ICollection<IGameModeTeamRole> GameModeTeamRoles { get; }
    }
}
