/*
 * Names one game mode that a mission card group may play, along with the group's id.
 */
using System;
using PelbeNo.Common.Enums;

namespace TalroDor.Common.Interfaces
{
    public interface IMissionCardGroupMission
    {
        Guid Id { get; }
        Guid MissionCardGroupId { get; }
        GameModeType GameModeType { get; }
    }
}
