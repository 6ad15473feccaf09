/*
 * Command telling one address to take a given amount of damage.
 */
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.IrTactial.Enums;

namespace PelbeNo.IO.Ports.Zigbee.IrTactial.Commands
{
    public class ServerForceDamage : ZigbeeOldCommand
    {
        public ServerForceDamage(string destinationAddress, short damageAmount) : base((int)IrTacticalCommandType.ServerForceDamage, destinationAddress)
        {
            DamageAmount = damageAmount;
        }

        #region Properties
        private short DamageAmount { get; set; }
        #endregion

        /// <summary>
        /// Payload is the Id byte followed by the DamageAmount bytes.
        /// </summary>
        protected override byte[] GetData()
        {
            var data = new List<byte> { Id };
            data.AddRange(DamageAmount.GetBytes());
            return data.ToArray();
        }
    }
}
