/*
 * Turns one completed frame's payload into at most one message, choosing the type from the
 * payload's first byte. Every message it creates is also published on EventHub.
 */
using System.Collections.Generic;
using PelbeNo.IO.Ports.Zigbee.IrTactial;
using PelbeNo.IO.Ports.Zigbee.LegacyPg.Enums;
using PelbeNo.IO.Ports.Zigbee.LegacyPg.Messages;

namespace PelbeNo.IO.Ports.Zigbee.LegacyPg
{
    public class LegacyPgZigbeeMessageFactory : ZigbeeMessageFactory
    {
        private const int ClientVersionResponseMinimumLength = 5;
        /// <summary>
        /// 1 type byte + 2 PacketId bytes + 4 address bytes = 7, the bytes read by the
        /// ClientRequestDeviceUpdatePacket constructor.
        /// </summary>
        private const int ClientRequestDeviceUpdatePacketMinimumLength = 7;

        protected override IEnumerable<ISerialMessage> CreateMessages()
        {
            // Empty payloads yield no messages.
            if (Data == null || Data.Count == 0)
                return new List<ISerialMessage>();

            var messageType = (PgMessageType)Data[0];
            ZigbeeOldMessage message = null;

            // Unknown type bytes fall through with message still null, giving an empty list.
            switch (messageType)
            {
                case PgMessageType.ClientSyncGun:
                    var clientSyncGun = new ClientSyncGun(SourceAddress, Data);
                    message = clientSyncGun;
                    EventHub.Publish(clientSyncGun);
                    break;

                case PgMessageType.ClientVersionResponse:
                    // 1 type byte + 4 version characters = 5. Shorter payloads are dropped with
                    // nothing published.
                    if (Data.Count < ClientVersionResponseMinimumLength)
                        break;
                    var clientVersionResponse = new ClientVersionResponse(SourceAddress, Data);
                    message = clientVersionResponse;
                    EventHub.Publish(clientVersionResponse);
                    break;

                case PgMessageType.ClientRequestDeviceUpdatePacket:
                    if (Data.Count < ClientRequestDeviceUpdatePacketMinimumLength)
                        break;
                    var clientRequestDeviceUpdatePacket = new ClientRequestDeviceUpdatePacket(SourceAddress, Data);
                    message = clientRequestDeviceUpdatePacket;
                    EventHub.Publish(clientRequestDeviceUpdatePacket);
                    break;

                case PgMessageType.ClientRequestImageFrameCheckSequence:
                    // No length check is needed because this constructor reads nothing past the
                    // base class.
                    var clientRequestImageFrameCheckSequence = new ClientRequestImageFrameCheckSequence(SourceAddress, Data);
                    message = clientRequestImageFrameCheckSequence;
                    EventHub.Publish(clientRequestImageFrameCheckSequence);
                    break;
            }

            var messages = new List<ISerialMessage>();
            if (message != null)
                messages.Add(message);

            return messages;
        }
    }
}
