/*
 * Command ending a session; the constructor that takes only a session ID targets the fixed address
 * 000000000000FFFF.
 */
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.IrTactial.Enums;

namespace PelbeNo.IO.Ports.Zigbee.IrTactial.Commands
{
    public class ServerSessionEnd : ZigbeeOldCommand
    {
        public ServerSessionEnd(short sessionId) : this("000000000000FFFF", sessionId){}
        public ServerSessionEnd(string destinationAddress, short sessionId) : base((int)IrTacticalCommandType.ServerSessionEnd, destinationAddress)
        {
            SessionId = sessionId;
        }

        #region Properties
        private short SessionId { get; set; }
        #endregion

        protected override byte[] GetData()
        {
            // A zero byte sits between the Id byte and the SessionId bytes.
            var data = new List<byte> { Id, 0 };
            data.AddRange(SessionId.GetBytes());
            return data.ToArray();
        }
    }
}
