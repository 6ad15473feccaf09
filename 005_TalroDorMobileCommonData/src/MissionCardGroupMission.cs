/*
 * Copies one mission entry of a mission card group: its id, the id of its group and its game mode
 * type.
 */
using System;
using TalroDor.Common.Interfaces;
using PelbeNo.Common.Enums;

namespace TalroDor.Mobile.Common.Data
{
    public class MissionCardGroupMission : IMissionCardGroupMission
    {
        public MissionCardGroupMission() { }
        public MissionCardGroupMission(IMissionCardGroupMission mission)
        {
            Id = mission.Id;
            MissionCardGroupId = mission.MissionCardGroupId;
            GameModeType = mission.GameModeType;
        }

        public Guid Id { get; set; }
        public Guid MissionCardGroupId { get; set; }
        public GameModeType GameModeType { get; set; }
    }
}
