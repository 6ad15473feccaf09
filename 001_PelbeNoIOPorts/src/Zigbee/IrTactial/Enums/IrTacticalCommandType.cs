/*
 * Byte codes for IR tactical server commands, all between 151 and 191. They interleave with
 * IrTacticalMessageType without sharing a value, so one byte identifies both the kind of packet
 * and its direction. For example, 166 and 168 here sit on either side of ClientShotsFiredResponse
 * at 167.
 */
namespace PelbeNo.IO.Ports.Zigbee.IrTactial.Enums
{
    public enum IrTacticalCommandType : byte
    {
        ServerAcceptClient = 151,
        ServerRequestDeviceRegistration = 152,
        ServerGameInformation = 154,
        ServerStartIdDownload = 155,
        ServerIdDataResponse = 157,
        ServerConfirmEvent = 159,
        ServerRequestGameStatistics = 160,
        ServerSessionStart = 162,
        ServerSessionEnd = 163,
        ServerRequestUnconfirmedEventCount = 164,
        ServerShotsFiredRequest = 166,
        ServerShotsFiredReset = 168,
        ServerForceKill = 178,
        ServerForceRespawn = 179,
        ServerForceDamage = 180,
        ServerForceHeal = 181,
        ServerStandby = 182,
        ServerRequestMilage = 183,
        ServerShock = 186,
        ServerBeep = 187,
        ServerSetStatusRate = 189,
        ServerSetLobbyGunUsage = 191
    }
}
