/*
 * Decodes a respawn event, reading only the 16-bit game duration at byte 5 after the base class
 * has parsed the session id and event index and confirmed the event.
 */
using System.Collections.Generic;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.IrTactial.Enums;

namespace PelbeNo.IO.Ports.Zigbee.IrTactial.Messages
{
    public class ClientEventRespawned : ClientEventBase
    {
        private const int GameDurationInSecondsDataPosition = 5;

        public ClientEventRespawned(string sourceAddress, List<byte> data) : base(IrTacticalMessageType.ClientEventRespawned, sourceAddress, data)
        {
            GameDurationInSeconds = data.ToInt16(GameDurationInSecondsDataPosition);
        }

        public short GameDurationInSeconds { get; private set; }
    }
}
