/*
 * Byte codes from 150 to 188 for IR tactical client messages, none equal to an
 * IrTacticalCommandType value. The event codes 169 to 177 run without a gap, from
 * ClientEventStartGame to ClientEventForcedHealed, so a range check on them picks out every event
 * message.
 */
namespace PelbeNo.IO.Ports.Zigbee.IrTactial.Enums
{
    public enum IrTacticalMessageType : byte
    {
        ClientDiscoverServer = 150,
        ClientDeviceRegistration = 153,
        ClientRequestIdData = 156,
        ClientReportIdDownloadComplete = 158,
        ClientGameStatisticsResponse = 161,
        ClientUnconfirmedEventCountResponse = 165,
        ClientShotsFiredResponse = 167,
        ClientEventStartGame = 169,
        ClientEventEndGame = 170,
        ClientEventHitDamaged = 171,
        ClientEventHitKilled = 172,
        ClientEventRespawned = 173,
        ClientEventForcedKill = 174,
        ClientEventForcedRespawn = 175,
        ClientEventForcedDamaged = 176,
        ClientEventForcedHealed = 177,
        ClientReportVestStatus = 185,
        ClientAcknowledgeGameInformation = 188
    }
}
