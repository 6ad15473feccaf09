using System;
using System.Collections.Generic;
using PelbeNo.Common.Enums;
using TalroDor.Common.Interfaces;

namespace TalroDor.Data.Interfaces
{
    /// <summary>
    /// A team of a played match. Winner is set once the match ends.
    /// </summary>
    public interface IMatchTeam
    {
        Guid Id { get; }
        TeamColor Color { get; }
        string Name { get; }
        bool Winner { get; set; }
        IEnumerable<IMatchHostDevice> MatchHostDevices { get; }
        GameModeTeamDisplayType DisplayType { get; }
        IEnumerable<IMatchHostDevice> GetMatchHostDevices();
    }
}
