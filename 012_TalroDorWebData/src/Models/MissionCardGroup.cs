/*
 * Describes one group inside a mission card: its position, duration and repeat flag, plus the
 * missions it holds as MissionCardGroupMission rows. A new Guid Id is assigned on construction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalroDor.Web.Data.Models
{
    public class MissionCardGroup
    {
        public MissionCardGroup()
        {
            Id = Guid.NewGuid();
        }

        [Key]
        [ScaffoldColumn(false)]
        public Guid Id { get; set; }

        [ForeignKey("MissionCard")]
        public Guid MissionCardId { get; set; }
        public virtual MissionCard MissionCard { get; set; }
        /// <summary>
        /// Order places the group among its card's MissionCardGroups. The collection itself carries
        /// no ordering.
        /// </summary>
        public int Order { get; set; }
        public int Duration { get; set; }
        public bool RepeatMission { get; set; }
        public virtual ICollection<MissionCardGroupMission> MissionCardGroupMissions { get; set; }
    }
}
