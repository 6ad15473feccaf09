/*
 * Decodes a forced-heal event, reading the 16-bit game duration at byte 5 and the 16-bit healed
 * amount at byte 7 after the base class has parsed the session id and event index and confirmed
 * the event.
 */
using System.Collections.Generic;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.IrTactial.Enums;

namespace PelbeNo.IO.Ports.Zigbee.IrTactial.Messages
{
    public class ClientEventForcedHealed : ClientEventBase
    {
        private const int GameDurationInSecondsDataPosition = 5;
        private const int AmountHealedDataPosition = 7;

        public ClientEventForcedHealed(string sourceAddress, List<byte> data) : base(IrTacticalMessageType.ClientEventForcedHealed, sourceAddress, data)
        {
            GameDurationInSeconds = data.ToInt16(GameDurationInSecondsDataPosition);
            AmountHealed = data.ToInt16(AmountHealedDataPosition);
        }

        public short GameDurationInSeconds { get; private set; }
        public short AmountHealed { get; private set; }
    }
}
