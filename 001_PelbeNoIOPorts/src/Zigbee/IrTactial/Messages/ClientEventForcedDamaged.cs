/*
 * Decodes a forced-damage event: on top of the base session and event fields, it reads the game
 * duration at byte 5, the damage amount at byte 7 and a kill flag at byte 8.
 */
using System.Collections.Generic;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.IrTactial.Enums;

namespace PelbeNo.IO.Ports.Zigbee.IrTactial.Messages
{
    public class ClientEventForcedDamaged : ClientEventBase
    {
        private const int GameDurationInSecondsDataPosition = 5;
        private const int AmountDamagedDataPosition = 7;
        private const int WasKilledDataPosition = 8;

        public ClientEventForcedDamaged(string sourceAddress, List<byte> data) : base(IrTacticalMessageType.ClientEventForcedDamaged, sourceAddress, data)
        {
            GameDurationInSeconds = data.ToInt16(GameDurationInSecondsDataPosition);
            AmountDamaged = data.ToInt16(AmountDamagedDataPosition);
            // Any nonzero byte counts as killed, and only zero gives false.
            WasKilled = data[WasKilledDataPosition] > 0;
        }

        public short GameDurationInSeconds { get; private set; }
        public short AmountDamaged { get; private set; }
        public bool WasKilled { get; private set; }
    }
}
