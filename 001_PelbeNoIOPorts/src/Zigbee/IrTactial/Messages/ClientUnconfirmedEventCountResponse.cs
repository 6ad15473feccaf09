/*
 * Parses the number of unconfirmed events a client reports, a short at index 1; EventCount has a
 * public setter, so it can be changed after parsing.
 */
using System.Collections.Generic;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.IrTactial.Enums;

namespace PelbeNo.IO.Ports.Zigbee.IrTactial.Messages
{
    public class ClientUnconfirmedEventCountResponse : ZigbeeOldMessage
    {
        private const int AmountOfEventsDataPosition = 1;

        public ClientUnconfirmedEventCountResponse(string sourceAddress, List<byte> data) : base((int)IrTacticalMessageType.ClientUnconfirmedEventCountResponse, sourceAddress, data)
        {
            EventCount = data.ToInt16(AmountOfEventsDataPosition);
        }

        public short EventCount { get; set; }
    }
}
