/*
 * Joins a session player with their mission team into one record for a host device, taking player
 * and device details from the player and name, color and game mode team from the team.
 */
using TalroDor.Common.Interfaces;
using System;
using PelbeNo.Common.Enums;

namespace TalroDor.Mobile.Common.Data
{
    public class HostDeviceTransportModel
    {
        public HostDeviceTransportModel() { }

        public HostDeviceTransportModel(IFacilitySessionPlayer player, MissionTeamTransportModel team)
        {
            // Guid.Empty stands for a missing player id.
            PlayerId = player?.Id ?? Guid.Empty;
            // A player with no team gets Guid.Empty here.
            FacilitySessionTeamId = player.FacilitySessionTeamId ?? Guid.Empty;
            HostAddress = player.HostAddress;
            PlayerName = player.Name;
            DeviceName = player.HostDeviceName;
            // Reading team.Name throws NullReferenceException when team is null.
            TeamName = team.Name;
            TeamColor = team.TeamColor;
            GameModeTeamId = team.GameModeTeamId;
        }

        public Guid PlayerId { get; set; }
        public Guid FacilitySessionTeamId { get; set; }
        public Guid GameModeTeamId { get; set; }
        public string HostAddress { get; set; }
        /// <summary>
        /// The hub's name for HostAddress, the device's Zigbee address.
        /// </summary>
        public string ZigbeeAddress => HostAddress;
        public string PlayerName { get; set; }
        public string DeviceName { get; set; }
        public string TeamName { get; set; }
        public TeamColor TeamColor { get; set; }
    }
}
