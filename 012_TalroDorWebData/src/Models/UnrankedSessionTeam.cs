/*
 * Defines a session team plus template types for unranked sessions. UnrankedSessionTeam belongs to
 * one session, holds players, and presents itself as IFacilitySessionTeamTransportModel by mapping
 * its own fields onto the interface names. UnrankedTemplate belongs to a facility and holds
 * template sessions. Each template session has the same Name, MaximumSlotCount and SessionOrder
 * fields that UnrankedSession has.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using TalroDor.Common.Interfaces;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.Data.Models
{
    public class UnrankedSessionTeam : IFacilitySessionTeamTransportModel
    {
        public UnrankedSessionTeam()
        {
            Id = Guid.NewGuid();
        }

        #region IFacilitySessionTeamTransportModel Members

        [Key]
        [ScaffoldColumn(false)]
        public Guid Id { get; set; }

        [ForeignKey("UnrankedSession")]
        public Guid UnrankedSessionId { get; set; }
        public virtual UnrankedSession UnrankedSession { get; set; }

        [Required]
        public string Name { get; set; }

        public TeamColor TeamColor { get; set; }
        public virtual ICollection<UnrankedSessionGroupPlayer> Players { get; set; }

        Guid IFacilitySessionTeamTransportModel.FacilitySessionTeamId => Id;

        Guid IFacilitySessionTeamTransportModel.FacilitySessionId => UnrankedSessionId;

        TeamColor IFacilitySessionTeamTransportModel.ColorTypeId => TeamColor;
        /// <summary>
        /// Reads through the UnrankedSession navigation, so that session must be loaded or this
        /// throws a NullReferenceException.
        /// </summary>
        DateTime IFacilitySessionTeamTransportModel.SessionDate => UnrankedSession.SessionDate;

        /// <summary>
        /// Builds a new list on each read, so changes to it do not affect the Players collection; a
        /// null Players collection throws here.
        /// </summary>
        IList<IFacilitySessionPlayer> IFacilitySessionTeamTransportModel.Players => Players.Select(x => (IFacilitySessionPlayer)x).ToList();

        #endregion
    }


    public class UnrankedTemplate
    {
        public UnrankedTemplate()
        {
            Id = Guid.NewGuid();
        }

        [Key]
        [ScaffoldColumn(false)]
        public Guid Id { get; set; }

        [ForeignKey("Facility")]
        public Guid FacilityId { get; set; }

        public virtual Facility Facility { get; set; }

        [Required]
        public string Name { get; set; }
        public DateTime CreatedDateTime { get; set; }
        public virtual ICollection<UnrankedTemplateSession> UnrankedTemplateSessions { get; set; }
    }

    /// <summary>
    /// Unlike UnrankedSession, a template session has no date, deleted flag, groups or teams; it
    /// keeps only a name, a slot maximum, an order and a creation time.
    /// </summary>
    public class UnrankedTemplateSession
    {
        public UnrankedTemplateSession()
        {
            Id = Guid.NewGuid();
        }

        [Key]
        [ScaffoldColumn(false)]
        public Guid Id { get; set; }

        [ForeignKey("UnrankedTemplate")]
        public Guid UnrankedTemplateId { get; set; }

        public virtual UnrankedTemplate UnrankedTemplate { get; set; }

        [Required]
        public string Name { get; set; }

        public int MaximumSlotCount { get; set; }

        public int SessionOrder { get; set; }

        public DateTime CreatedDateTime { get; set; }
    }
}
