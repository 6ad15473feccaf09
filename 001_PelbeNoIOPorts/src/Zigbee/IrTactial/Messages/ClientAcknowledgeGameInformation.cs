/*
 * Decodes a device's reply acknowledging game information: a 16-bit session id is read starting at
 * byte 1, and the single byte at offset 3 becomes a ClientGameInformationCode.
 */
using System.Collections.Generic;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.IrTactial.Enums;

namespace PelbeNo.IO.Ports.Zigbee.IrTactial.Messages
{
    public class ClientAcknowledgeGameInformation : ZigbeeOldMessage
    {
        private const int SessionIdDataPosition = 1;
        private const int CodeDataPosition = 3;

        public ClientAcknowledgeGameInformation(string sourceAddress, List<byte> data) : base((byte) IrTacticalMessageType.ClientAcknowledgeGameInformation, sourceAddress, data)
        {
            SessionId = data.ToInt16(SessionIdDataPosition);
            // The byte is cast with no range check, so an unknown code stays an undefined enum
            // value.
            CompleteCode = (ClientGameInformationCode)data[CodeDataPosition];
        }

        public short SessionId { get; private set; }
        public ClientGameInformationCode CompleteCode { get; private set; }
    }
}
