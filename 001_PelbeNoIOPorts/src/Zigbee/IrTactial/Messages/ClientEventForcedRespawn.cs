/*
 * Decodes a forced-respawn event, reading the 16-bit game duration at byte 5 and the starting
 * health at byte 7 once the base class has read the session id and event index and confirmed the
 * event.
 */
using System.Collections.Generic;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.IrTactial.Enums;

namespace PelbeNo.IO.Ports.Zigbee.IrTactial.Messages
{
    public class ClientEventForcedRespawn : ClientEventBase
    {
        private const int GameDurationInSecondsDataPosition = 5;
        private const int StartingHealthDataPosition = 7;

        public ClientEventForcedRespawn(string sourceAddress, List<byte> data) : base(IrTacticalMessageType.ClientEventForcedRespawn, sourceAddress, data)
        {
            GameDurationInSeconds = data.ToInt16(GameDurationInSecondsDataPosition);
            StartingHealth = data.ToInt16(StartingHealthDataPosition);
        }

        public short GameDurationInSeconds { get; private set; }
        public short StartingHealth { get; private set; }
    }
}
