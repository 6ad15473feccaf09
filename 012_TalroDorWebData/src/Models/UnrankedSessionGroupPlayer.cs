/*
 * A named player entry that always belongs to one group and may also be placed in a team, along
 * with host and device details. As an IFacilitySessionPlayer it reports its team through
 * FacilitySessionTeamId.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using TalroDor.Common.Interfaces;

namespace TalroDor.Web.Data.Models
{
    public class UnrankedSessionGroupPlayer : IFacilitySessionPlayer
    {
        public UnrankedSessionGroupPlayer()
        {
            Id = Guid.NewGuid();
        }

        [Key]
        [ScaffoldColumn(false)]
        public Guid Id { get; set; }

        [ForeignKey("UnrankedSessionGroup")]
        public Guid UnrankedSessionGroupId { get; set; }

        public virtual UnrankedSessionGroup UnrankedSessionGroup { get; set; }

        [Required]
        public string Name { get; set; }

        public int OrderNumber { get; set; }

        public DateTime UpdatedDateTime { get; set; }

        /// <summary>
        /// The team key is nullable. While it is null the player has no team, and
        /// UnrankedSession.Reservations does not list it.
        /// </summary>
        [ForeignKey("UnrankedSessionTeam")]
        public Guid? UnrankedSessionTeamId { get; set; }
        public virtual UnrankedSessionTeam UnrankedSessionTeam { get; set; }

        public string HostAddress { get; set; }
        public short HostDeviceTypeId { get; set; }
        public string HostDeviceName { get; set; }
        public bool EnableSmgEasyReload { get; set; }

        /// <summary>
        /// NotMapped, so this value lives only in memory and is not persisted.
        /// </summary>
        [NotMapped]
        public string PhoneConnectionId { get; set; }

        Guid? IFacilitySessionPlayer.FacilitySessionTeamId
        {
            get
            {
                // Passes the nullable team key straight through, so the interface sees null for a
                // player that has no team.
                return UnrankedSessionTeamId;
            }
            
        }
    }
}
