/*
 * Command telling one address to heal by a given amount; the constructor's damageAmount argument
 * is stored as HealAmount.
 */
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.IrTactial.Enums;

namespace PelbeNo.IO.Ports.Zigbee.IrTactial.Commands
{
    public class ServerForceHeal : ZigbeeOldCommand
    {
        public ServerForceHeal(string destinationAddress, short damageAmount) : base((int)IrTacticalCommandType.ServerForceHeal, destinationAddress)
        {
            HealAmount = damageAmount;
        }

        #region Properties
        private short HealAmount { get; set; }
        #endregion

        /// <summary>
        /// Payload is the Id byte followed by the HealAmount bytes.
        /// </summary>
        protected override byte[] GetData()
        {
            var data = new List<byte> { Id };
            data.AddRange(HealAmount.GetBytes());
            return data.ToArray();
        }
    }
}
