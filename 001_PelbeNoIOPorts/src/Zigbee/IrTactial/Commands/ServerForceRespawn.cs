/*
 * Command that respawns one address with a given starting health.
 */
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.IrTactial.Enums;

namespace PelbeNo.IO.Ports.Zigbee.IrTactial.Commands
{
    public class ServerForceRespawn : ZigbeeOldCommand
    {
        public ServerForceRespawn(string destinationAddress, short startingHealth) : base((int)IrTacticalCommandType.ServerForceRespawn, destinationAddress)
        {
            StartingHealth = startingHealth;
        }

        #region Properties
        private short StartingHealth { get; set; }
        #endregion

        /// <summary>
        /// Payload is the Id byte followed by the StartingHealth bytes.
        /// </summary>
        protected override byte[] GetData()
        {
            var data = new List<byte> { Id };
            data.AddRange(StartingHealth.GetBytes());
            return data.ToArray();
        }
    }
}
