/*
 * Decodes a statistics reply that holds three 16-bit counters at bytes 1, 3 and 5: current health,
 * times hit and times killed.
 */
using System.Collections.Generic;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.IrTactial.Enums;

namespace PelbeNo.IO.Ports.Zigbee.IrTactial.Messages
{
    public class ClientGameStatisticsResponse : ZigbeeOldMessage
    {
        private const int CurrentHealthDataPosition = 1;
        private const int TimesHitDataPosition = 3;
        private const int TimesKilledDataPosition = 5;

        public ClientGameStatisticsResponse(string sourceAddress, List<byte> data) : base((byte) IrTacticalMessageType.ClientGameStatisticsResponse, sourceAddress, data)
        {
            CurrentHealth = data.ToInt16(CurrentHealthDataPosition);
            TimesHit = data.ToInt16(TimesHitDataPosition);
            TimesKilled = data.ToInt16(TimesKilledDataPosition);
        }

        /// <summary>
        /// Unlike the other messages, these setters are public, so consumers can overwrite the
        /// decoded values after construction.
        /// </summary>
        public short CurrentHealth { get; set; }
        public short TimesHit { get; set; }
        public short TimesKilled { get; set; }
    }
}
