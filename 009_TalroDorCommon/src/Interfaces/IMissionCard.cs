/*
 * Read-only view of a mission card: player limits, countdown, its mission groups and the facility
 * fields it may be played on.
 */
using System;
using System.Collections.Generic;

namespace TalroDor.Common.Interfaces
{
    public interface IMissionCard
    {
        Guid Id { get; }
        Guid FacilityId { get; }
        int MinimumPlayers { get; }
        int MaximumPlayers { get; }
        string Name { get; }
        int Countdown { get; }
        ICollection<IMissionCardGroup> MissionCardGroups { get; }
        ICollection<IMissionCardFacilityField> MissionCardFacilityFields { get; }
    }
}
