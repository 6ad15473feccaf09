/*
 * Command that kills one address and carries a respawn time in seconds.
 */
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.IrTactial.Enums;

namespace PelbeNo.IO.Ports.Zigbee.IrTactial.Commands
{
    public class ServerForceKill : ZigbeeOldCommand
    {
        public ServerForceKill(string destinationAddress, short respawnTimeInSeconds) : base((int)IrTacticalCommandType.ServerForceKill, destinationAddress)
        {
            RespawnTimeInSeconds = respawnTimeInSeconds;
        }

        #region Properties
        private short RespawnTimeInSeconds { get; set; }
        #endregion

        /// <summary>
        /// Payload is the Id byte, then the RespawnTimeInSeconds bytes, then one trailing zero
        /// byte.
        /// </summary>
        protected override byte[] GetData()
        {
            var data = new List<byte> { Id };
            data.AddRange(RespawnTimeInSeconds.GetBytes());
            data.Add(0);
            return data.ToArray();
        }
    }
}
