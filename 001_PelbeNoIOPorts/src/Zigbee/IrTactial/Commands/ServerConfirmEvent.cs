/*
 * Command for one address that confirms a single event, identified by its index.
 */
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.IrTactial.Enums;

namespace PelbeNo.IO.Ports.Zigbee.IrTactial.Commands
{
    public class ServerConfirmEvent : ZigbeeOldCommand
    {
        public ServerConfirmEvent(string destinationAddress, short idIndex) : base((int)IrTacticalCommandType.ServerConfirmEvent, destinationAddress)
        {
            IdIndex = idIndex;
        }

        #region Properties
        private short IdIndex { get; set; }
        #endregion

        /// <summary>
        /// Payload is the Id byte followed by the bytes GetBytes produces for IdIndex.
        /// </summary>
        protected override byte[] GetData()
        {
            var data = new List<byte> { Id };
            data.AddRange(IdIndex.GetBytes());
            return data.ToArray();
        }
    }
}
