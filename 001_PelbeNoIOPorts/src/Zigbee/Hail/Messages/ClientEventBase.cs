/*
 * Shared base for client game events. It decodes the session id, event index and
 * seconds-from-start that each derived event carries as three 2-byte values at offsets 5, 7 and 9,
 * so at least 11 bytes are needed.
 */
using System.Collections.Generic;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Messages
{
    public abstract class ClientEventBase : ZigbeeHailMessage
    {
        private const int SessionIdDataPosition = 5;
        private const int EventIndexDataPosition = 7;
        private const int SecondsFromStartDataPosition = 9;
        /// <summary>
        /// First byte after the shared header; the derived events read their own fields from offset
        /// 11.
        /// </summary>
        protected const int ClientDataStartingPosition = 11;

        protected ClientEventBase(HailMessageType type, string sourceAddress, List<byte> data) : base(type, sourceAddress, data)
        {
            SessionId = data.ToInt16(SessionIdDataPosition);
            EventIndex = data.ToInt16(EventIndexDataPosition);
            SecondsFromStart = data.ToInt16(SecondsFromStartDataPosition);
        }

        public short SessionId { get; set; }
        public short EventIndex { get; set; }
        public short SecondsFromStart { get; set; }
    }
}
