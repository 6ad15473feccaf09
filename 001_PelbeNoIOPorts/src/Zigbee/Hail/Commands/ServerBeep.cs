/*
 * Builds a ServerBeep hail that carries a session id, a team number and light and sound durations,
 * sent either to a given address or to the fixed address 000000000000FFFF when only a session (and
 * team) is given. Every constructor chains into the five-argument one, and GetHailData writes the
 * fields in declaration order followed by one fixed closing byte.
 */
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Commands
{
    public class ServerBeep : ZigbeeHailCommand
    {
        private const int LightDurationDefault = 1000;
        private const int SoundDurationDefault = 1000;

        /// <summary>
        /// Sends with session 0, team 0 and 1000 ms for both the light and sound durations.
        /// </summary>
        public ServerBeep(string destinationAddress) : this(destinationAddress, 0, 0, 1000, 1000)
        {
        }

        public ServerBeep(short sessionId) : this("000000000000FFFF", sessionId, 0, 1000, 1000)
        {
        }

        /// <summary>
        /// The team number goes out as a single byte, right after the session id.
        /// </summary>
        public ServerBeep(short sessionId, byte teamNumber) : this("000000000000FFFF", sessionId, teamNumber, 1000, 1000)
        {
        }

        public ServerBeep(string destinationAddress, short sessionId, byte teamNumber, short lightDurationMs, short soundDurationMs)
            : base(HailCommandType.ServerBeep, HailPacketFlags.None, destinationAddress)
        {
            SessionId = sessionId;
            TeamNumber = teamNumber;
            LightDurationMs = lightDurationMs;
            SoundDurationMs = soundDurationMs;
        }

        private short SessionId { get; set; }

        private byte TeamNumber { get; set; }

        private short LightDurationMs { get; set; }

        private short SoundDurationMs { get; set; }

        protected override byte[] GetHailData()
        {
            var bytes = new List<byte>();
            bytes.AddRange(SessionId.GetBytes());
            bytes.Add(TeamNumber);
            bytes.AddRange(LightDurationMs.GetBytes());
            bytes.AddRange(SoundDurationMs.GetBytes());
            // Fixed closing byte, always written after the four fields.
            bytes.Add(0x07);

            return bytes.ToArray();
        }
    }
}
