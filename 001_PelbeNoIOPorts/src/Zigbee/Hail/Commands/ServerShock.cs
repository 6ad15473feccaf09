/*
 * Sends a shock at a given StressX level, carrying a session id followed by the level as one byte.
 */
using System.Collections.Generic;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Commands
{
    public class ServerShock : ZigbeeHailCommand
    {
        /// <summary>
        /// Only the broadcast form takes a session id; the addressed form leaves SessionId at zero
        /// unless the caller sets it.
        /// </summary>
        public ServerShock(short sessionId, StressXLevel level) : this(BroadcastAddress, level)
        {
            SessionId = sessionId;
        }
        public ServerShock(string destinationAddress, StressXLevel level)
            : base(HailCommandType.ServerShock, HailPacketFlags.None, destinationAddress)
        {
            Level = level;
        }
        public short SessionId { get; set; }
        public StressXLevel Level { get; set; }
        protected override byte[] GetHailData()
        {
            List<byte> bytes = new List<byte>();
            bytes.AddRange(SessionId.GetBytes());
            bytes.Add((byte)Level);
            return bytes.ToArray();
        }
    }
}
