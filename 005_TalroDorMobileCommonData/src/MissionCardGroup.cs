/*
 * Copies a mission card group with its id, order, duration and repeat flag, and copies its
 * missions into a list of MissionCardGroupMission.
 */
using TalroDor.Common.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalroDor.Mobile.Common.Data
{
    public class MissionCardGroup : IMissionCardGroup
    {
        public MissionCardGroup() { }

        public MissionCardGroup(IMissionCardGroup missionCardGroup)
        {
            Id = missionCardGroup.Id;
            MissionCardId = missionCardGroup.MissionCardId;
            Order = missionCardGroup.Order;
            Duration = missionCardGroup.Duration;
            RepeatMission = missionCardGroup.RepeatMission;
            // ToList copies the missions eagerly, so later changes to the source collection are
            // not seen here.
            MissionCardGroupMissions = missionCardGroup.MissionCardGroupMissions.Select(x => new MissionCardGroupMission(x)).ToList();
        }

        public Guid Id { get; set; }
        public Guid MissionCardId { get; set; }
        public int Order { get; set; }
        public int Duration { get; set; }
        public bool RepeatMission { get; set; }
        public ICollection<MissionCardGroupMission> MissionCardGroupMissions { get; set; }

        /// <summary>
        /// Builds a new list on each read, so items added to the returned collection do not reach
        /// MissionCardGroupMissions.
        /// </summary>
        ICollection<IMissionCardGroupMission> IMissionCardGroup.MissionCardGroupMissions => MissionCardGroupMissions.Select(x => (IMissionCardGroupMission)x).ToList();
    }
}
