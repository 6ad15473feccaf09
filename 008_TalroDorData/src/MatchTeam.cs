using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using TalroDor.Web.Common.Attributes;
using System.Linq;
using PelbeNo.Common.Enums;
using TalroDor.Common.Interfaces;

namespace TalroDor.Data
{
    /// <summary>
    /// A team of a played match (table dbo.MatchTeams), with its roles.
    /// </summary>
    public class MatchTeam : Interfaces.IMatchTeam
    {
        public MatchTeam()
        {
            Id = Guid.NewGuid();
            MatchTeamRoles = new List<MatchTeamRole>();
        }

        /// <summary>
        /// Copies the scalar fields and ids only; the roles are saved apart by the caller.
        /// </summary>
        public MatchTeam(MatchTeam matchTeam)
        {
            Id = matchTeam.Id;
            MatchId = matchTeam.MatchId;
            GameModeTeamId = matchTeam.GameModeTeamId;
            Name = matchTeam.Name;
            Color = matchTeam.Color;
            DisplayType = matchTeam.DisplayType;
            Winner = matchTeam.Winner;
        }

        [Key]
        public Guid Id { get; set; }

        [ForeignKey(nameof(Match))]
        public Guid MatchId { get; set; }
        public virtual Match Match { get; set; }

        [ForeignKey(nameof(GameModeTeam))]
        public Guid? GameModeTeamId { get; set; }
        public virtual GameModeTeam GameModeTeam { get; set; }

        [RequiredLocalized]
        public string Name { get; set; }
        public TeamColor Color { get; set; }
        public GameModeTeamDisplayType DisplayType { get; set; }
        public bool Winner { get; set; }

        public virtual ICollection<MatchTeamRole> MatchTeamRoles { get; set; }

        /// <summary>
        /// The devices of every role of the team, in role order.
        /// </summary>
        public IEnumerable<IMatchHostDevice> GetMatchHostDevices() => MatchTeamRoles.SelectMany(x => x.MatchHostDevices);

        IEnumerable<IMatchHostDevice> Interfaces.IMatchTeam.MatchHostDevices => GetMatchHostDevices();
    }
}
