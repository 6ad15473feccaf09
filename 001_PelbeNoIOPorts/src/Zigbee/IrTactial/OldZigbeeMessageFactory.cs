/*
 * Turns one received frame from the IR tactical devices into a typed message. The first byte
 * selects the message class, that class's constructor decodes the remaining bytes, and the result
 * is published on EventHub before being returned. Because publishing happens inside
 * CreateMessages, subscribers see each message before the caller gets the list. Event-type
 * messages also send their confirmation during construction, so the confirmation goes out before
 * publishing.
 */
using System.Collections.Generic;
using PelbeNo.IO.Ports.Zigbee.IrTactial.Enums;
using PelbeNo.IO.Ports.Zigbee.IrTactial.Messages;

namespace PelbeNo.IO.Ports.Zigbee.IrTactial
{
    public class OldZigbeeMessageFactory : ZigbeeMessageFactory
    {
        protected override IEnumerable<ISerialMessage> CreateMessages()
        {
            // Byte 0 is the message type, and every message class reads its fields from offset 1
            // onward, so Data must hold at least this byte; a value with no matching case is
            // ignored below.
            var messageType = (IrTacticalMessageType) Data[0];

            // Stays null when no case matches, which is how an empty result is produced.
            ZigbeeOldMessage message = null;

            switch (messageType)
            {
                case IrTacticalMessageType.ClientDiscoverServer:
                    message = new ClientDiscoverServer(SourceAddress, Data);
                    // The cast hands Publish the concrete message type at compile time instead of
                    // ZigbeeOldMessage, the declared type of the local.
                    EventHub.Publish(((ClientDiscoverServer) message));
                    break;
                case IrTacticalMessageType.ClientDeviceRegistration:
                    // If a constructor throws, for example on a frame too short for the offsets it
                    // reads, the exception leaves CreateMessages before Publish runs, so nothing
                    // is published for that frame.
                    message = new ClientDeviceRegistration(SourceAddress, Data);
                    EventHub.Publish(((ClientDeviceRegistration) message));
                    break;
                case IrTacticalMessageType.ClientRequestIdData:
                    message = new ClientRequestIdData(SourceAddress, Data);
                    EventHub.Publish(((ClientRequestIdData)message));
                    break;
                case IrTacticalMessageType.ClientReportIdDownloadComplete:
                    message = new ClientReportIdDownloadComplete(SourceAddress, Data);
                    EventHub.Publish(((ClientReportIdDownloadComplete)message));
                    break;
                // This and the other ClientEvent cases derive from ClientEventBase, whose
                // constructor sends a ServerConfirmEvent to the device before the publish on the
                // next line.
                case IrTacticalMessageType.ClientEventStartGame:
                    message = new ClientEventStartGame(SourceAddress, Data);
                    EventHub.Publish(((ClientEventStartGame) message));
                    break;
                case IrTacticalMessageType.ClientGameStatisticsResponse:
                    // ClientGameStatisticsResponse derives directly from ZigbeeOldMessage, so
                    // unlike the event cases it sends no confirmation.
                    message = new ClientGameStatisticsResponse(SourceAddress, Data);
                    EventHub.Publish(((ClientGameStatisticsResponse) message));
                    break;
                case IrTacticalMessageType.ClientUnconfirmedEventCountResponse:
                    message = new ClientUnconfirmedEventCountResponse(SourceAddress, Data);
                    EventHub.Publish(((ClientUnconfirmedEventCountResponse) message));
                    break;
                case IrTacticalMessageType.ClientShotsFiredResponse:
                    message = new ClientShotsFiredResponse(SourceAddress, Data);
                    EventHub.Publish(((ClientShotsFiredResponse) message));
                    break;
                case IrTacticalMessageType.ClientEventEndGame:
                    message = new ClientEventEndGame(SourceAddress, Data);
                    EventHub.Publish(((ClientEventEndGame) message));
                    break;
                case IrTacticalMessageType.ClientEventHitDamaged:
                    message = new ClientEventHitDamaged(SourceAddress, Data);
                    EventHub.Publish(((ClientEventHitDamaged) message));
                    break;
                case IrTacticalMessageType.ClientEventHitKilled:
                    message = new ClientEventHitKilled(SourceAddress, Data);
                    EventHub.Publish(((ClientEventHitKilled) message));
                    break;
                case IrTacticalMessageType.ClientEventRespawned:
                    message = new ClientEventRespawned(SourceAddress, Data);
                    EventHub.Publish(((ClientEventRespawned) message));
                    break;
                case IrTacticalMessageType.ClientEventForcedKill:
                    message = new ClientEventForcedKill(SourceAddress, Data);
                    EventHub.Publish(((ClientEventForcedKill) message));
                    break;
                case IrTacticalMessageType.ClientEventForcedRespawn:
                    message = new ClientEventForcedRespawn(SourceAddress, Data);
                    EventHub.Publish(((ClientEventForcedRespawn) message));
                    break;
                case IrTacticalMessageType.ClientEventForcedDamaged:
                    message = new ClientEventForcedDamaged(SourceAddress, Data);
                    EventHub.Publish(((ClientEventForcedDamaged) message));
                    break;
                case IrTacticalMessageType.ClientEventForcedHealed:
                    message = new ClientEventForcedHealed(SourceAddress, Data);
                    EventHub.Publish(((ClientEventForcedHealed) message));
                    break;
                case IrTacticalMessageType.ClientReportVestStatus:
                    message = new ClientReportVestStatus(SourceAddress, Data);
                    EventHub.Publish(((ClientReportVestStatus) message));
                    break;
                case IrTacticalMessageType.ClientAcknowledgeGameInformation:
                    message = new ClientAcknowledgeGameInformation(SourceAddress, Data);
                    EventHub.Publish(((ClientAcknowledgeGameInformation) message));
                    break;
                // Types the host sends itself are recognised by no case here, so no echo is
                // decoded or published.
            }

            // Holds one message for a recognised type and is empty otherwise; it is never null.
            var responses = new List<ISerialMessage>();
            if (message != null)
            {
                responses.Add(message);
            }

            return responses;
        }
    }
}
