using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.IrTactial.Enums;

namespace PelbeNo.IO.Ports.Zigbee.IrTactial.Commands
{
    /// <summary>
    /// Command sending a shock level to one address.
    /// </summary>
    public class ServerShock : ZigbeeOldCommand
    {
        public ServerShock(string destinationAddress, short shockLevel) : base((int)IrTacticalCommandType.ServerShock, destinationAddress)
        {
            ShockLevel = shockLevel;
        }

        #region Properties
        private short ShockLevel { get; set; }
        #endregion

        protected override byte[] GetData()
        {
            // Payload is the Id byte followed by the ShockLevel bytes.
            var data = new List<byte>{ Id };
            data.AddRange(ShockLevel.GetBytes());
            return data.ToArray();
        }
    }
}
