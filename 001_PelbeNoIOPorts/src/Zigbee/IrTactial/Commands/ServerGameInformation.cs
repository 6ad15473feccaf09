/*
 * Command sending game settings to one address: game time, starting health, respawn time, friendly
 * fire, session and team.
 */
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.IrTactial.Enums;

namespace PelbeNo.IO.Ports.Zigbee.IrTactial.Commands
{
    public class ServerGameInformation : ZigbeeOldCommand
    {
        public ServerGameInformation(string destinationAddress, 
            int gameTime, 
            short startingHealth, 
            short respawnTime, 
            bool friendlyFire, 
            short sessionId,
            short teamId) : base((int)IrTacticalCommandType.ServerGameInformation, destinationAddress)
        {
            GameTime = gameTime;
            StartingHealth = startingHealth;
            RespawnTime = respawnTime;
            FriendlyFire = friendlyFire;
            SessionId = sessionId;
            TeamId = teamId;
        }

        #region Properties
        private int GameTime { get; set; }
        private short StartingHealth { get; set; }
        private short RespawnTime { get; set; }
        private bool FriendlyFire { get; set; }
        private short SessionId { get; set; }
        private short TeamId { get; set; }
        #endregion

        protected override byte[] GetData()
        {
            // Fields are written in constructor order: Id, GameTime as int bytes, then
            // StartingHealth, RespawnTime, the friendly fire value, SessionId and TeamId, each as
            // short bytes.
            var data = new List<byte> { Id };

            // Encoding is inverted: friendly fire on is sent as short 0, and off as short 1.
            var friendlyFire = FriendlyFire ? (short)0 : (short)1;
            data.AddRange(GameTime.GetBytes());
            data.AddRange(StartingHealth.GetBytes());
            data.AddRange(RespawnTime.GetBytes());
            data.AddRange(friendlyFire.GetBytes());
            data.AddRange(SessionId.GetBytes());
            data.AddRange(TeamId.GetBytes());

            return data.ToArray();
        }
    }
}
