/*
 * Describes a mission's teams for a phone screen. A container holds the mission name, session,
 * requirement flags and team option list. Each team entry holds its game mode team, players,
 * chosen session team and host devices, and entries compare equal by GameModeTeamId alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Mobile.Common.Data
{
    public class MissionTeamsTransportModel
    {
        public List<MissionTeamTransportModel> Teams { get; set; }
        public PhoneOptionList<FacilitySessionTeamTransportModel> EquipmentAssignmentTeamOption { get; set; }
        public string MissionName { get; set; }
        public bool RequiresAccessories { get; set; }
        public bool RequiresAdditionalRoleAssignments { get; set; }
        public Guid SessionId { get; set; }
        /// <summary>
        /// The ActivityPlayerType the teams' players are entered as.
        /// </summary>
        public short ActivityPlayerTypeId { get; set; }
    }

    public class MissionTeamTransportModel
    {
        public MissionTeamTransportModel() { }
        /// <summary>
        /// Name is the string DynamicResourceManager returns for team.Name, not team.Name itself.
        /// The option list and device list are stored by reference.
        /// </summary>
        public MissionTeamTransportModel(GameModeTeam team, PhoneOptionList<FacilitySessionTeamTransportModel> selectedTeams, List<HostDeviceTransportModel> hostDevices)
        {
            Name = DynamicResourceManager.GetString(team.Name);
            GameModeTeamId = team.Id;
            SelectedTeams = selectedTeams;
            HostDevices = hostDevices;
        }

        public string Name { get; set; }
        public Guid GameModeTeamId { get; set; }
        /// <summary>
        /// The hub's name for GameModeTeamId.
        /// </summary>
        public Guid Id => GameModeTeamId;
        public List<FacilitySessionPlayer> Players { get; set; }
        /// <summary>
        /// Reads the first selected option's value and takes the FacilitySessionTeamId of the first
        /// item in it. The result is null when SelectedTeams, SelectedOptions, that value or that
        /// first item is null.
        /// </summary>
        public Guid? FacilitySessionTeamId => SelectedTeams?.SelectedOptions?.FirstOrDefault().Value?.FirstOrDefault()?.FacilitySessionTeamId;
        public string PhoneUsername { get; set; }
        public string PhoneConnectionId { get; set; }
        public TeamColor TeamColor { get; set; }

        public bool ReadyForRules { get; set; }
        public bool ReadyForPlay { get; set; }
        public PhoneOptionList<FacilitySessionTeamTransportModel> SelectedTeams { get; set; }
        public List<HostDeviceTransportModel> HostDevices { get; set; }

        public override string ToString() => Name;
        protected bool Equals(MissionTeamTransportModel other) => GameModeTeamId.Equals(other.GameModeTeamId);
        /// <summary>
        /// Equal only when obj has the same runtime type and the same GameModeTeamId. Names,
        /// players and selections are ignored, and GetHashCode hashes the same id so hash sets and
        /// dictionaries agree with this.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((MissionTeamTransportModel)obj);
        }
        public override int GetHashCode() => GameModeTeamId.GetHashCode();
    }
}
