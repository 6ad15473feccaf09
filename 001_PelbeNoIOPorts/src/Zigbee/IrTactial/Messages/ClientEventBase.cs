/*
 * Common base for device event messages: it reads the 16-bit session id at byte 1 and event index
 * at byte 3, then sends a ServerConfirmEvent for that index back to the sender.
 */
using System.Collections.Generic;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.IrTactial.Commands;
using PelbeNo.IO.Ports.Zigbee.IrTactial.Enums;

namespace PelbeNo.IO.Ports.Zigbee.IrTactial.Messages
{
    public abstract class ClientEventBase : ZigbeeOldMessage
    {
        private const int SessionIdDataPosition = 1;
        private const int EventIndexDataPosition = 3;


        protected ClientEventBase(IrTacticalMessageType messageType, string sourceAddress, List<byte> data) : base((byte) messageType, sourceAddress, data)
        {
            SessionId = data.ToInt16(SessionIdDataPosition);
            EventIndex = data.ToInt16(EventIndexDataPosition);
            // This runs before any derived constructor body, so the confirmation is already sent
            // even if a subclass then fails on its later fields.
            var command = new ServerConfirmEvent(sourceAddress, EventIndex);
            command.Send();
        }

        public short SessionId { get; private set; }
        public short EventIndex { get; private set; }
    }
}
