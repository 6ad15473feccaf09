/*
 * Parses a request for one ID data entry: IdIndex as a short at index 1 and SessionId as a short
 * at index 3.
 */
using System.Collections.Generic;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.IrTactial.Enums;

namespace PelbeNo.IO.Ports.Zigbee.IrTactial.Messages
{
    public class ClientRequestIdData : ZigbeeOldMessage
    {
        private const int IdIndexDataPosition = 1; // Short Index
        private const int SessionIdDataPosition = 3; // Short
        public ClientRequestIdData(string sourceAddress, List<byte> data) : base((int)IrTacticalMessageType.ClientRequestIdData, sourceAddress, data)
        {
            IdIndex = data.ToInt16(IdIndexDataPosition);
            SessionId = data.ToInt16(SessionIdDataPosition);
        }
        public short IdIndex { get; private set; }
        public short SessionId { get; private set; }
    }
}
