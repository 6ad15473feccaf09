/*
 * Entity for one group of a mission card, keyed by a Guid made at construction and tied to its
 * card through MissionCardId. It also serves as IMissionCardGroup, whose missions view returns the
 * same objects cast to the interface.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using TalroDor.Common.Interfaces;

namespace TalroDor.Data
{
    /// <summary>
    /// One step of a mission card (table dbo.MissionCardGroups), played in Order.
    /// </summary>
    public class MissionCardGroup : IMissionCardGroup
    {
        public MissionCardGroup()
        {
            Id = Guid.NewGuid();
        }

        [Key]
        public Guid Id { get; set; }

        [ForeignKey(nameof(MissionCard))]
        public Guid MissionCardId { get; set; }
        public virtual MissionCard MissionCard { get; set; }

        public int Order { get; set; }
        public int Duration { get; set; }
        public bool RepeatMission { get; set; }

        public virtual ICollection<MissionCardGroupMission> MissionCardGroupMissions { get; set; }

        /// <summary>
        /// Builds a new list on each read, so adding to it leaves MissionCardGroupMissions
        /// unchanged; it throws while that collection is null.
        /// </summary>
        ICollection<IMissionCardGroupMission> IMissionCardGroup.MissionCardGroupMissions => MissionCardGroupMissions.Select(x => (IMissionCardGroupMission)x).ToList();
    }
}
