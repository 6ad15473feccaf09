/*
 * Stops a game, sending the session id followed by EndGameCode. No constructor sets EndGameCode,
 * so it is zero unless assigned.
 */
using System.Collections.Generic;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Commands
{
    public class ServerStopGame : ZigbeeHailCommand
    {
        public ServerStopGame(short sessionId) : this(BroadcastAddress)
        {
            SessionId = sessionId;
            // The session form always broadcasts, so it also asks for staggered responses and
            // keeps acknowledgment off.
            StaggerResponse = true;
            RequiresAcknowledgement = false;
        }
        /// <summary>
        /// Acknowledgment is requested only for an addressed stop; a broadcast gets
        /// HailPacketFlags.None.
        /// </summary>
        public ServerStopGame(string destinationAddress)
            : base(HailCommandType.ServerStopGame,
                  destinationAddress == BroadcastAddress ?
                    HailPacketFlags.None :
                    HailPacketFlags.RequiresAcknowledgment, 
                  destinationAddress)
        {

        }
        public short SessionId { get; set; }
        public short EndGameCode { get; set; }
        protected override byte[] GetHailData()
        {
            List<byte> bytes = new List<byte>();
            bytes.AddRange(SessionId.GetBytes());
            bytes.AddRange(EndGameCode.GetBytes());
            return bytes.ToArray();
        }
    }
}
