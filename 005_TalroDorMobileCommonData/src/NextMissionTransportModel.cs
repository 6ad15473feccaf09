/*
 * Describes the next mission step: progress counts, mission card group, game mode, duration and
 * status. It also carries flags for empty or already played cases and for setup the mission
 * requires.
 */
using TalroDor.Common.Interfaces;
using TalroDor.Mobile.Common.Data.Enum;
using System;
using PelbeNo.Common.Enums;

namespace TalroDor.Mobile.Common.Data
{
    public class NextMissionTransportModel
    {
        public NextMissionTransportModel() { }
        public int CurrentMission { get; set; }
        public int TotalMissions { get; set; }
        public MissionCardGroup MissionCardGroup { get; set; }
        public GameModeType? SelectedGameModeType { get; set; }
        public GameMode GameMode { get; set; }
        public TimeSpan Duration { get; set; }
        public bool NoGroupsRemaining { get; set; }
        public bool MissionAlreadyPlayedInSession { get; set; }
        public bool NoMissions { get; set; }
        public MissionStatus Status { get; set; }
        public bool RequiresMissionTeamAssignment { get; set; }
        public bool RequiresAccessories { get; set; }
        public bool RequiresAdditionalRoleAssignments { get; set; }

        public NextMissionTransportModel Clone()
        {
            // MemberwiseClone makes a shallow copy, so MissionCardGroup and GameMode are shared
            // with the original and changes to them show in both.
            return (NextMissionTransportModel)MemberwiseClone();
        }
    }
}
