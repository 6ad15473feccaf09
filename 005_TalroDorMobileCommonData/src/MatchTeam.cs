/*
 * Copies a match team's name, color and roles, and exposes all host devices of those roles as one
 * flat sequence.
 */
using TalroDor.Common.Interfaces;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Enums;

namespace TalroDor.Mobile.Common.Data
{
    public class MatchTeam : IMatchTeam
    {
        public MatchTeam() { }
        public MatchTeam(IMatchTeam team)
        {
            Name = team.Name;
            TeamColor = team.TeamColor;
            Roles = team.Roles.Select(x => new MatchTeamRole(x));
        }

        public string Name { get; set; }
        public TeamColor TeamColor { get; set; }
        public IEnumerable<MatchTeamRole> Roles { get; set; }
        
        /// <summary>
        /// Recomputed on each read by flattening Roles in order. For example, roles holding 2 and 3
        /// devices yield 5 devices, with the first role's devices first.
        /// </summary>
        public IEnumerable<MatchHostDevice> HostDevices => Roles.SelectMany(x => x.HostDevices);

        IEnumerable<IMatchTeamRole> IMatchTeam.Roles => Roles.Select(x => x);

        IEnumerable<IMatchHostDevice> IMatchTeam.HostDevices => HostDevices.Select(x => x);
    }
}
