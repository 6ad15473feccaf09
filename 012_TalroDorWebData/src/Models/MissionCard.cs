/*
 * Defines a mission card for a facility: a named setup with a player range and a countdown. It is
 * made of groups of missions and is linked to facility fields through MissionCardFacilityField
 * rows. A new Guid Id is set on construction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalroDor.Web.Data.Models
{
    public class MissionCard
    {
        public MissionCard()
        {
            Id = Guid.NewGuid();
        }

        [Key]
        [ScaffoldColumn(false)]
        public Guid Id { get; set; }

        public Guid FacilityId { get; set; }
        public int MinimumPlayers { get; set; }
        public int MaximumPlayers { get; set; }
        public string Name { get; set; }
        public int Countdown { get; set; }
        public virtual ICollection<MissionCardGroup> MissionCardGroups { get; set; }
        public virtual ICollection<MissionCardFacilityField> MissionCardFacilityFields { get; set; }
    }
}
