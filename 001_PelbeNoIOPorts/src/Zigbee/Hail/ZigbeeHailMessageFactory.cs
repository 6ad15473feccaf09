/*
 * Decodes the buffered bytes of one received hail packet into message objects for the serial
 * layer. CreateMessages uses the inherited Data and SourceAddress, returns an empty list on bad
 * integrity, and picks a subclass from the two-byte type at offset 0. It passes that message to
 * Send and adds it to the result. When the message's ContainsAcknowledgement is set, it also
 * builds a ClientAcknowledgment for the sender and adds it after the message, so the result holds
 * zero, one or two entries in that order.
 */
using System;
using System.Collections.Generic;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;
using PelbeNo.IO.Ports.Zigbee.Hail.Messages;

namespace PelbeNo.IO.Ports.Zigbee.Hail
{
    public class ZigbeeHailMessageFactory : ZigbeeMessageFactory
    {
        public ZigbeeHailMessageFactory()
        {
            HostDeviceThreads = new List<ZigbeeHailHostDeviceThread>();
        }

        private List<ZigbeeHailHostDeviceThread> HostDeviceThreads { get; set; }

        protected override IEnumerable<ISerialMessage> CreateMessages()
        {
            var result = new List<ISerialMessage>();

            // Failure returns the empty list rather than null, so callers can enumerate the result
            // unconditionally, whereas ZigbeeHailMessageBuilder.Factory returns null in the same
            // case.
            if (!ZigbeeHailMessage.ValidateMessageIntegrity(Data))
                return result;

            var actionTime = DateTime.Now;
            // An unnamed type value still casts, matches no case and leaves zigbeeHailMessage
            // null.
            var hailMessageType = (HailMessageType)Data.ToInt16(0);

            ZigbeeHailMessage zigbeeHailMessage = null;
            switch (hailMessageType)
            {
                case HailMessageType.Acknowledgment:
                    // Data itself is passed to each constructor, while ZigbeeHailMessageBuilder
                    // passes a fresh ToList copy of the payload.
                    zigbeeHailMessage = new ClientAcknowledgment(SourceAddress, Data);
                    break;
                case HailMessageType.ClientPing:
                    zigbeeHailMessage = new ClientPing(SourceAddress, Data);
                    break;
                case HailMessageType.ClientHostSyncRequest:
                    zigbeeHailMessage = new ClientSyncRequest(SourceAddress, Data);
                    break;
                case HailMessageType.ClientCalnoNexGunIdIntegrityReport:
                    zigbeeHailMessage = new ClientCalnoNexGunIdIntegrityReport(SourceAddress, Data);
                    break;
                case HailMessageType.ClientEventStartGame:
                    zigbeeHailMessage = new ClientEventStartGame(SourceAddress, Data);
                    break;
                case HailMessageType.ClientEventEndGame:
                    zigbeeHailMessage = new ClientEventEndGame(SourceAddress, Data);
                    break;
                case HailMessageType.ClientEventHealed:
                    zigbeeHailMessage = new ClientEventHealed(SourceAddress, Data);
                    break;
                case HailMessageType.ClientEventHit:
                    zigbeeHailMessage = new ClientEventHit(SourceAddress, Data);
                    break;
                case HailMessageType.ClientEventKilled:
                    zigbeeHailMessage = new ClientEventKilled(SourceAddress, Data);
                    break;
                case HailMessageType.ClientEventRespawned:
                    zigbeeHailMessage = new ClientEventRespawned(SourceAddress, Data);
                    break;
                case HailMessageType.ClientEventServerDamage:
                    zigbeeHailMessage = new ClientEventServerDamage(SourceAddress, Data);
                    break;
                case HailMessageType.ClientEventServerHeal:
                    zigbeeHailMessage = new ClientEventServerHeal(SourceAddress, Data);
                    break;
                case HailMessageType.ClientEventServerKill:
                    zigbeeHailMessage = new ClientEventServerKill(SourceAddress, Data);
                    break;
                case HailMessageType.ClientEventServerRespawn:
                    zigbeeHailMessage = new ClientEventServerRespawn(SourceAddress, Data);
                    break;
                case HailMessageType.ClientCalnoNexPeriodicStatus:
                    zigbeeHailMessage = new ClientCalnoNexPeriodicStatus(SourceAddress, Data);
                    break;
                case HailMessageType.ClientStatusResponse:
                    zigbeeHailMessage = new ClientStatusResponse(SourceAddress, Data);
                    break;
                case HailMessageType.ClientStatusResponseV3Concise:
                    zigbeeHailMessage = new ClientStatusResponseV3Concise(SourceAddress, Data);
                    break;
                case HailMessageType.ClientStatusResponseV3Verbose:
                    zigbeeHailMessage = new ClientStatusResponseV3Verbose(SourceAddress, Data);
                    break;
                case HailMessageType.ClientDeviceRegistration:
                    zigbeeHailMessage = new ClientDeviceRegistration(SourceAddress, Data);
                    break;
                case HailMessageType.ClientIrTacticalIdIntegrityReport:
                    zigbeeHailMessage = new ClientIrTacticalIdIntegrityReport(SourceAddress, Data);
                    break;
                case HailMessageType.ClientIrTacticalStatus:
                    zigbeeHailMessage = new ClientIrTacticalStatus(SourceAddress, Data);
                    break;
                case HailMessageType.ClientDeviceReset:
                    zigbeeHailMessage = new ClientDeviceReset(SourceAddress, Data);
                    break;
                case HailMessageType.ClientHostIntegrityReport:
                    zigbeeHailMessage = new ClientHostIntegrityReport(SourceAddress, Data);
                    break;
                case HailMessageType.ClientHostSyncedStatusResponse:
                    zigbeeHailMessage = new ClientHostSyncedStatusResponse(SourceAddress, Data);
                    break;
                case HailMessageType.ClientFirmwareVerifyResponse:
                    zigbeeHailMessage = new ClientFirmwareVerifyResponse(SourceAddress, Data);
                    break;
                case HailMessageType.ClientFirmwareBeginningCommit:
                    zigbeeHailMessage = new ClientFirmwareBeginningCommit(SourceAddress, Data);
                    break;
                case HailMessageType.ClientFileWriteComplete:
                    zigbeeHailMessage = new ClientFileWriteComplete(SourceAddress, Data);
                    break;
                case HailMessageType.SMG_Configuration1:
                    zigbeeHailMessage = new ClientSMG_Configuration1(SourceAddress, Data);
                    break;
                case HailMessageType.ClientFaultReport:
                    zigbeeHailMessage = new ClientFaultReport(SourceAddress, Data);
                    break;
            }

            // Null here means the type had no case, so nothing is sent or added and the result
            // stays empty.
            if (zigbeeHailMessage != null)
            {
                Send(zigbeeHailMessage);
                result.Add(zigbeeHailMessage);

                // ClientAcknowledgment is excluded so an incoming acknowledgment never yields a
                // second acknowledgment in the result.
                if (zigbeeHailMessage.ContainsAcknowledgement
                    && !(zigbeeHailMessage is ClientAcknowledgment))
                {
                    // The incoming AcknowledgmentNumber becomes the byte at offset 4 of the new
                    // acknowledgment's data. SourceAddress, the sender of the incoming packet,
                    // becomes its address.
                    var clientAcknowledgment = new ClientAcknowledgment(SourceAddress, zigbeeHailMessage.AcknowledgmentNumber);
                    Send(clientAcknowledgment);
                    result.Add(clientAcknowledgment);
                }
            }

            if (hailMessageType != HailMessageType.ClientIrTacticalStatus)
            {
                var responseTime = DateTime.Now;
                var deltaTime = responseTime - actionTime;
            } 

            return result;
        }

        private void Send<TEntity>(TEntity messageEntity)
            where TEntity : ZigbeeHailMessage
        {
        }
    }
}
