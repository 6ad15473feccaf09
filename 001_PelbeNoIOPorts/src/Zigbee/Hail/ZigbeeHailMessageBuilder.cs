/*
 * Turns a received XBee frame's payload into a typed hail message without sending or acknowledging
 * anything. Factory first rejects payloads that fail ZigbeeHailMessage.ValidateMessageIntegrity.
 * It then reads the first two bytes as the message type and constructs the matching subclass,
 * giving it the frame's source address and a new list holding the whole payload.
 * ZigbeeHailMessageFactory.CreateMessages returns an empty list on failure and may add an
 * automatic acknowledgment; this method instead returns null, both for bad integrity and for a
 * type with no case.
 */
using System.Linq;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Utility;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;
using PelbeNo.IO.Ports.Zigbee.Hail.Messages;

namespace PelbeNo.IO.Ports.Zigbee.Hail
{
    public static class ZigbeeHailMessageBuilder
    {
        /// <summary>
        /// A null frame throws NullReferenceException when Payload is read, since there is no
        /// guard.
        /// </summary>
        public static ZigbeeHailMessage Factory(RxXBeeFrame64BitAddress rxXBeeFrame64BitAddress)
        {
           // Integrity is checked before the type is decoded, so a corrupted type field never
           // selects a constructor.
           if (!ZigbeeHailMessage.ValidateMessageIntegrity(rxXBeeFrame64BitAddress.Payload.ToList()))
                return null;

            // The type is read from offset 0, where ZigbeeHailCommand places its own type id. The
            // enum cast accepts any 16-bit value, including ones with no named member.
            var hailMessageType = (HailMessageType)rxXBeeFrame64BitAddress.Payload.ToInt16(0);
            switch (hailMessageType)
            {
                case HailMessageType.Acknowledgment:
                    // Each case calls ToList again, so every message receives its own copy of the
                    // full payload, header and trailing CRC included, and parses its fields from
                    // it.
                    return new ClientAcknowledgment(rxXBeeFrame64BitAddress.Source, rxXBeeFrame64BitAddress.Payload.ToList());
                case HailMessageType.ClientPing:
                    return new ClientPing(rxXBeeFrame64BitAddress.Source, rxXBeeFrame64BitAddress.Payload.ToList());
                case HailMessageType.ClientHostSyncRequest:
                    return new ClientSyncRequest(rxXBeeFrame64BitAddress.Source, rxXBeeFrame64BitAddress.Payload.ToList());
                case HailMessageType.ClientCalnoNexGunIdIntegrityReport:
                    return new ClientCalnoNexGunIdIntegrityReport(rxXBeeFrame64BitAddress.Source, rxXBeeFrame64BitAddress.Payload.ToList());
                case HailMessageType.ClientEventStartGame:
                    return new ClientEventStartGame(rxXBeeFrame64BitAddress.Source, rxXBeeFrame64BitAddress.Payload.ToList());
                case HailMessageType.ClientEventEndGame:
                    return new ClientEventEndGame(rxXBeeFrame64BitAddress.Source, rxXBeeFrame64BitAddress.Payload.ToList());
                case HailMessageType.ClientEventHealed:
                    return new ClientEventHealed(rxXBeeFrame64BitAddress.Source, rxXBeeFrame64BitAddress.Payload.ToList());
                case HailMessageType.ClientEventHit:
                    return new ClientEventHit(rxXBeeFrame64BitAddress.Source, rxXBeeFrame64BitAddress.Payload.ToList());
                case HailMessageType.ClientEventKilled:
                    return new ClientEventKilled(rxXBeeFrame64BitAddress.Source, rxXBeeFrame64BitAddress.Payload.ToList());
                case HailMessageType.ClientEventRespawned:
                    return new ClientEventRespawned(rxXBeeFrame64BitAddress.Source, rxXBeeFrame64BitAddress.Payload.ToList());
                case HailMessageType.ClientEventServerDamage:
                    return new ClientEventServerDamage(rxXBeeFrame64BitAddress.Source, rxXBeeFrame64BitAddress.Payload.ToList());
                case HailMessageType.ClientEventServerHeal:
                    return new ClientEventServerHeal(rxXBeeFrame64BitAddress.Source, rxXBeeFrame64BitAddress.Payload.ToList());
                case HailMessageType.ClientEventServerKill:
                    return new ClientEventServerKill(rxXBeeFrame64BitAddress.Source, rxXBeeFrame64BitAddress.Payload.ToList());
                case HailMessageType.ClientEventServerRespawn:
                    return new ClientEventServerRespawn(rxXBeeFrame64BitAddress.Source, rxXBeeFrame64BitAddress.Payload.ToList());
                case HailMessageType.ClientCalnoNexPeriodicStatus:
                    return new ClientCalnoNexPeriodicStatus(rxXBeeFrame64BitAddress.Source,
                        rxXBeeFrame64BitAddress.Payload.ToList());
                case HailMessageType.ClientStatusResponse:
                    return new ClientStatusResponse(rxXBeeFrame64BitAddress.Source, rxXBeeFrame64BitAddress.Payload.ToList());
                case HailMessageType.ClientStatusResponseV3Concise:
                    return new ClientStatusResponseV3Concise(rxXBeeFrame64BitAddress.Source, rxXBeeFrame64BitAddress.Payload.ToList());
                case HailMessageType.ClientStatusResponseV3Verbose:
                    return new ClientStatusResponseV3Verbose(rxXBeeFrame64BitAddress.Source, rxXBeeFrame64BitAddress.Payload.ToList());
                case HailMessageType.ClientDeviceRegistration:
                    return new ClientDeviceRegistration(rxXBeeFrame64BitAddress.Source, rxXBeeFrame64BitAddress.Payload.ToList());
                case HailMessageType.ClientIrTacticalIdIntegrityReport:
                    return new ClientIrTacticalIdIntegrityReport(rxXBeeFrame64BitAddress.Source, rxXBeeFrame64BitAddress.Payload.ToList());
                case HailMessageType.ClientIrTacticalStatus:
                    return new ClientIrTacticalStatus(rxXBeeFrame64BitAddress.Source, rxXBeeFrame64BitAddress.Payload.ToList());
                case HailMessageType.ClientDeviceReset:
                    return new ClientDeviceReset(rxXBeeFrame64BitAddress.Source, rxXBeeFrame64BitAddress.Payload.ToList());
                case HailMessageType.ClientHostIntegrityReport:
                    return new ClientHostIntegrityReport(rxXBeeFrame64BitAddress.Source, rxXBeeFrame64BitAddress.Payload.ToList());
                case HailMessageType.ClientHostSyncedStatusResponse:
                    return new ClientHostSyncedStatusResponse(rxXBeeFrame64BitAddress.Source, rxXBeeFrame64BitAddress.Payload.ToList());
                case HailMessageType.ClientFirmwareVerifyResponse:
                    return new ClientFirmwareVerifyResponse(rxXBeeFrame64BitAddress.Source, rxXBeeFrame64BitAddress.Payload.ToList());
                case HailMessageType.ClientFirmwareBeginningCommit:
                    return new ClientFirmwareBeginningCommit(rxXBeeFrame64BitAddress.Source, rxXBeeFrame64BitAddress.Payload.ToList());
                case HailMessageType.ClientFileWriteComplete:
                    return new ClientFileWriteComplete(rxXBeeFrame64BitAddress.Source, rxXBeeFrame64BitAddress.Payload.ToList());
                // The enum member and the class name differ here: SMG_Configuration1 maps to
                // ClientSMG_Configuration1.
                case HailMessageType.SMG_Configuration1:
                    return new ClientSMG_Configuration1(rxXBeeFrame64BitAddress.Source, rxXBeeFrame64BitAddress.Payload.ToList());
                case HailMessageType.ClientFaultReport:
                    return new ClientFaultReport(rxXBeeFrame64BitAddress.Source, rxXBeeFrame64BitAddress.Payload.ToList());
            }

            // Reached for any type without a case, whether an enum member this switch omits or an
            // unnamed value, so callers must handle null.
            return null;
        }
    }
}
