/*
 * One step of a mission card, with its order, its duration, whether it repeats and the missions it
 * may play.
 */
using System;
using System.Collections.Generic;

namespace TalroDor.Common.Interfaces
{
    public interface IMissionCardGroup
    {
        Guid Id { get; }
        Guid MissionCardId { get; }
        int Order { get; }
        int Duration { get; }
        bool RepeatMission { get; }
        ICollection<IMissionCardGroupMission> MissionCardGroupMissions { get; }
    }
}
