/*
 * Command that lets guns fire, or stops them firing, in the lobby; the one-argument constructor
 * targets the fixed address 000000000000FFFF.
 */
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.IrTactial.Enums;

namespace PelbeNo.IO.Ports.Zigbee.IrTactial.Commands
{
    public class ServerSetLobbyGunUsage : ZigbeeOldCommand
    {
        #region Constructors
        public ServerSetLobbyGunUsage(bool gunsCanFire) : this("000000000000FFFF", gunsCanFire)
        {
        }

        public ServerSetLobbyGunUsage(string destinationAddress, bool gunsCanFire) : base((int)IrTacticalCommandType.ServerSetLobbyGunUsage, destinationAddress)
        {
            GunsCanFire = gunsCanFire;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Public and settable, so GetData writes whatever value it holds when called.
        /// </summary>
        public bool GunsCanFire { get; set; }
        #endregion
        protected override byte[] GetData()
        {
            // Payload is the Id byte followed by the bytes GetBytes gives for the bool.
            var data = new List<byte> { Id };
            data.AddRange(GunsCanFire.GetBytes());
            return data.ToArray();
        }
    }
}
