/*
 * Starts a game for a session, optionally after a countdown, sending the session id and then the
 * countdown in milliseconds. The broadcast constructors take a session and turn acknowledgment
 * off. The addressed ones leave SessionId at zero and keep the RequiresAcknowledgment flag.
 */
using System.Collections.Generic;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Commands
{
    public class ServerStartGame : ZigbeeHailCommand
    {
        /// <summary>
        /// Broadcast starting a game
        /// </summary>
        public ServerStartGame(short sessionId, int countdownMilliseconds) : this(BroadcastAddress, countdownMilliseconds)
        {
            SessionId = sessionId;
            // This runs after the addressed constructor has passed RequiresAcknowledgment, so a
            // broadcast ends up with no acknowledgment required.
            RequiresAcknowledgement = false;
        }
        public ServerStartGame(string destinationAddress, int countdownMilliseconds)
            : base(HailCommandType.ServerStartGame, HailPacketFlags.RequiresAcknowledgment, destinationAddress)
        {
            CountdownMilliseconds = countdownMilliseconds;
        }
        /// <summary>
        /// Starts at once, with no countdown.
        /// </summary>
        public ServerStartGame(short sessionId) : this(sessionId, 0) { }

        public ServerStartGame(string destinationAddress) : this(destinationAddress, 0) { }

        public short SessionId { get; set; }
        public int CountdownMilliseconds { get; set; }
        protected override byte[] GetHailData()
        {
            List<byte> bytes = new List<byte>();
            bytes.AddRange(SessionId.GetBytes());
            // CountdownMilliseconds is an int, so the int overload of GetBytes converts it.
            bytes.AddRange(CountdownMilliseconds.GetBytes());
            return bytes.ToArray();
        }
    }
}
