/*
 * Decodes a forced-kill event: the game duration is read at byte 5, the respawn time at byte 7 and
 * a raw kill code byte at byte 8, all after the base class has confirmed the event to the sender.
 */
using System.Collections.Generic;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.IrTactial.Enums;

namespace PelbeNo.IO.Ports.Zigbee.IrTactial.Messages
{
    public class ClientEventForcedKill : ClientEventBase
    {
        private const int GameDurationInSecondsDataPosition = 5;
        private const int RespawnTimeInSecondsDataPosition = 7;
        private const int KillCodeDataPosition = 8;

        public ClientEventForcedKill(string sourceAddress, List<byte> data) : base(IrTacticalMessageType.ClientEventForcedKill, sourceAddress, data)
        {
            GameDurationInSeconds = data.ToInt16(GameDurationInSecondsDataPosition);
            RespawnTimeInSeconds = data.ToInt16(RespawnTimeInSecondsDataPosition);
            // The kill code stays a plain byte, with no enum mapping applied.
            KillCode = data[KillCodeDataPosition];
        }

        public short GameDurationInSeconds { get; private set; }
        public short RespawnTimeInSeconds { get; private set; }
        public byte KillCode { get; private set; }
    }
}
