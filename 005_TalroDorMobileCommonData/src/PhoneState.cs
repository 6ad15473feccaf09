using System;
using System.Collections.Generic;
using System.Linq;
using TalroDor.Common.Interfaces;

namespace TalroDor.Mobile.Common.Data
{
    /// <summary>
    /// Used to maintain the selection for the mobile phones.
    /// </summary>
    public class PhoneState
    {
        /// <summary>
        /// Clear() runs in the constructor so every option list is non-null from the start.
        /// </summary>
        public PhoneState()
        {
            Clear();
        }

        /// <summary>
        /// Client specific settings
        /// </summary>
        public FieldDeviceSettings FieldDeviceSettings { get; set; }

        /// <summary>
        /// Option for the phones to update sessions.
        /// </summary>
        public PhoneOptionList<MobileFacilitySession> FacilitySessionOption { get; set; }

        /// <summary>
        /// Option for the phones to choose equipment assignment teams.
        /// </summary>
        public PhoneOptionList<FacilitySessionTeamTransportModel> EquipmentAssignmentTeamOption { get; set; }

        /// <summary>
        /// Option for the phones to choose mission cards.
        /// </summary>
        public PhoneOptionList<MissionCard> MissionCardOption { get; set; }

        /// <summary>
        /// Option for the phones to choose show cards.
        /// </summary>
        public PhoneOptionList<ShowCard> ShowCardOption { get; set; }

        /// <summary>
        /// Option for the phones to choose teams
        /// </summary>
        public List<MissionTeamTransportModel> MissionTeamOption { get; set; }

        /// <summary>
        /// Option for the phones to choose accessories
        /// </summary>
        public PhoneOptionList<ArmoryDeviceTransportModel> AccessoryOption { get; set; }

        /// <summary>
        /// Option for the phones to choose specialized roles
        /// </summary>
        public PhoneOptionList<FacilitySessionPlayerTransportModel> RoleOption { get; set; }

        /// <summary>
        /// Host devices of every team of the next mission.
        /// </summary>
        public List<MobileHostDevice> AllMatchHostDevices { get; set; }

        /// <summary>
        /// Set once the missions are sent to the phones, from then on the devices' batteries are watched.
        /// </summary>
        public bool IsMonitoringNaviosBatteries { get; set; }

        /// <summary>
        /// This gives new, empty instances, so references taken earlier keep their old selections.
        /// FieldDeviceSettings is left as it is.
        /// </summary>
        public void Clear()
        {
            FacilitySessionOption = new PhoneOptionList<MobileFacilitySession>();
            EquipmentAssignmentTeamOption = new PhoneOptionList<FacilitySessionTeamTransportModel>();
            MissionCardOption = new PhoneOptionList<MissionCard>();
            ShowCardOption = new PhoneOptionList<ShowCard>();
            MissionTeamOption = new List<MissionTeamTransportModel>();
            AccessoryOption = new PhoneOptionList<ArmoryDeviceTransportModel>();
            RoleOption = new PhoneOptionList<FacilitySessionPlayerTransportModel>();
        }

        /// <summary>
        /// Replaces the connection id if the client lost connection
        /// </summary>
        public void ReplaceConnectionId(string oldId, string newId)
        {
            this.FacilitySessionOption?.ReplaceConnectionId(oldId, newId);
            this.EquipmentAssignmentTeamOption?.ReplaceConnectionId(oldId, newId);
            this.MissionCardOption?.ReplaceConnectionId(oldId, newId);
            this.ShowCardOption?.ReplaceConnectionId(oldId, newId);
            // Team selections live inside each MissionTeamTransportModel and not in a
            // PhoneOptionList on this class, so each team is visited.
            this.MissionTeamOption?.ForEach(x => x?.SelectedTeams?.ReplaceConnectionId(oldId, newId));
            this.AccessoryOption?.ReplaceConnectionId(oldId, newId);
            this.RoleOption?.ReplaceConnectionId(oldId, newId);
        }

        /// <summary>
        /// Returns the only selected session available.
        /// </summary>
        public MobileFacilitySession GetSession()
        {
            // This takes the first option of the first connection in dictionary enumeration order.
            // It is meaningful only while one connection holds a single session, and it returns
            // null when nothing is selected.
            return this.FacilitySessionOption?.SelectedOptions?.Select(x => x.Value)?.FirstOrDefault()?.FirstOrDefault();
        }

        public MissionTeamTransportModel GetMissionTeam(Guid gameModeTeamId)
        {
            // This throws if MissionTeamOption is null, which can happen after direct assignment
            // but never after Clear(). It returns null if no team matches.
            return this.MissionTeamOption.FirstOrDefault(x => x.GameModeTeamId == gameModeTeamId);
        }

        public FacilitySessionTeamTransportModel GetEquipmentAssignmentTeam(Guid facilitySessionTeamId)
        {
            // This searches the selections of all connections and returns the first team whose id
            // matches.
            return this.EquipmentAssignmentTeamOption?
                .SelectedOptions?
                .SelectMany(x => x.Value)
                .FirstOrDefault(t => t.FacilitySessionTeamId == facilitySessionTeamId);
        }

        public List<ArmoryDeviceTransportModel> GetAccessories(Guid roleId)
        {
            return this.AccessoryOption?.SelectedOptions?
                .SelectMany(x => x.Value)
                .Where(x => x.AssignedRoleId == roleId).ToList() ?? new List<ArmoryDeviceTransportModel>();
        }

        /// <summary>
        /// A null roleId returns the players of every role.
        /// </summary>
        public List<FacilitySessionPlayerTransportModel> GetSpecialRolePlayers(Guid? roleId = null)
        {
            return this.RoleOption?.SelectedOptions?
                .SelectMany(x => x.Value)
                .Where(x => roleId == null || x.AssignedRoleId == roleId).ToList() ?? new List<FacilitySessionPlayerTransportModel>();
            
        }

        /// <summary>
        /// The phone user of the mission team that holds the device among its host devices, or null.
        /// </summary>
        public string GetHostDeviceUsername(IArmoryDevice device)
        {
            return this.MissionTeamOption?
                .FirstOrDefault(t => t.HostDevices?.Any(h => h.HostAddress == device.ZigbeeAddress) ?? false)?
                .PhoneUsername;
        }

        /// <summary>
        /// Like GetSession, this returns the first pick of the first connection, or null.
        /// </summary>
        public MissionCard GetMissionCard()
        {
            return this.MissionCardOption?.SelectedOptions?.Select(x => x.Value)?.FirstOrDefault()?.FirstOrDefault();
        }

        public ShowCard GetShowCard()
        {
            return this.ShowCardOption?.SelectedOptions?.Select(x => x.Value)?.FirstOrDefault()?.FirstOrDefault();
        }
    }
}
