/*
 * Packs one game mode role for phones, together with the choices they can pick from for it. One
 * constructor attaches a list of armory devices and leaves Players null; the other attaches
 * session players and sets ArmoryDevices to null. The role name is looked up through
 * DynamicResourceManager, while TeamName is copied unchanged.
 */
using TalroDor.Common.Interfaces;
using System;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Mobile.Common.Data
{
    public class GameModeTeamRoleTransportModel
    {
        public GameModeTeamRoleTransportModel() { }

        /// <summary>
        /// Players is not set by this overload and stays null.
        /// </summary>
        public GameModeTeamRoleTransportModel(GameModeTeamRole role, PhoneOptionList<ArmoryDeviceTransportModel> armoryDevices)
        {
            Id = role.Id;
            HostDeviceTypes = role.HostDeviceTypes;
            PlayerMode = role.PlayerMode;
            RoleType = role.RoleType;
            MinimumDevices = role.MinimumDevices;
            MaximumDevices = role.MaximumDevices;
            ArmoryDevices = armoryDevices;
            // The role's Name is used as the lookup key; the resulting string is stored.
            Name = DynamicResourceManager.GetString(role.Name);
            // Copied as is; when the role came from a GameModeTeam, this is already the looked-up
            // team name.
            TeamName = role.TeamName;
        }

        public GameModeTeamRoleTransportModel(GameModeTeamRole role, PhoneOptionList<FacilitySessionPlayerTransportModel> players)
        {
            Id = role.Id;
            HostDeviceTypes = role.HostDeviceTypes;
            PlayerMode = role.PlayerMode;
            RoleType = role.RoleType;
            MinimumDevices = role.MinimumDevices;
            MaximumDevices = role.MaximumDevices;
            // Setting this null is what marks the role as one whose choices are players rather
            // than devices.
            ArmoryDevices = null;
            Players = players;
            Name = DynamicResourceManager.GetString(role.Name);
            TeamName = role.TeamName;
        }

        #region Properties

        public Guid Id { get; set; }
        public PhoneOptionList<ArmoryDeviceTransportModel> ArmoryDevices { get; set; }
        public PhoneOptionList<FacilitySessionPlayerTransportModel> Players { get; set; }
        public HostDeviceTypes HostDeviceTypes { get; set; }
        public HostDevicePlayerMode PlayerMode { get; set; }
        public RoleType RoleType { get; set; }
        public short MinimumDevices { get; set; }
        public short MaximumDevices { get; set; }
        public string Name { get; set; }
        public string TeamName { get; set; }

        #endregion
    }
}
