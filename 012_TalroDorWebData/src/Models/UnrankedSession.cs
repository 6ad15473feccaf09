/*
 * Entity for an unranked session at a facility; it holds groups and teams of players and exposes
 * itself through two interfaces. The constructor creates empty group and team lists, so counts
 * work on a new session before it is saved. The explicit interface members are all computed from
 * the teams: assigned slots count team players, and the transport view lists the teams and the
 * players reached through them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using TalroDor.Common.Interfaces;

namespace TalroDor.Web.Data.Models
{
    public class UnrankedSession : IUnrankedSession, IFacilitySessionDetailTransportModel
    {
        public UnrankedSession()
        {
            Id = Guid.NewGuid();
            UnrankedSessionGroups = new List<UnrankedSessionGroup>();
            UnrankedSessionTeams = new List<UnrankedSessionTeam>();
        }

        #region IUnrankedSession Members

        [Key]
        [ScaffoldColumn(false)]
        public Guid Id { get; set; }

        [ForeignKey("Facility")]
        public Guid FacilityId { get; set; }

        public virtual Facility Facility { get; set; }

        public DateTime SessionDate { get; set; }

        [Required]
        public string Name { get; set; }
        public int MaximumSlotCount { get; set; }
        public int SessionOrder { get; set; }
            
        public DateTime CreatedDateTime { get; set; }

        public DateTime UpdatedDateTime { get; set; }
        public bool IsDeleted { get; set; }
        public string Notes { get; set; }

        public virtual ICollection<UnrankedSessionGroup> UnrankedSessionGroups { get; set; }
        public virtual ICollection<UnrankedSessionTeam> UnrankedSessionTeams { get; set; }
        
        /// <summary>
        /// Sums players across teams, so teams of 3 and 4 give 7. A null team collection gives 0,
        /// but a team whose Players is null throws.
        /// </summary>
        int IUnrankedSession.AssignedSlotCount => UnrankedSessionTeams?.Sum(t => t.Players.Count) ?? 0;

        #endregion

        #region IFacilitySessionDetailTransportModel Members

        Guid IFacilitySessionDetailTransportModel.FacilitySessionId => Id;

        List<IFacilitySessionTeamTransportModel> IFacilitySessionDetailTransportModel.Teams => UnrankedSessionTeams.Select(x => (IFacilitySessionTeamTransportModel)x).ToList();

        /// <summary>
        /// Reservations include only players who are assigned to a team; players left in a group
        /// with no team are not listed. Each read builds a new list.
        /// </summary>
        List<IFacilitySessionPlayer> IFacilitySessionDetailTransportModel.Reservations => UnrankedSessionTeams.SelectMany(x => x.Players.Select(p => (IFacilitySessionPlayer)p)).ToList();

        #endregion
    }
}
