/*
 * Sixteen-bit codes for the hail packet type in each direction, plus the byte flag set that a
 * packet carries. Command and message codes share one number range and mostly interleave, so a
 * request and its reply often sit one apart, as 45 and 46 or 89 and 90. The codes 13, 82 and 96
 * appear in both enums. Decoding therefore needs the direction first, because a bare value such as
 * 96 maps to a name in each.
 */
using System;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Enums
{
    /// <summary>
    /// The codes leave gaps, such as 3 to 5 and 20 to 27. Casting an unlisted number still succeeds
    /// and yields an unnamed value.
    /// </summary>
    public enum HailCommandType : short
    {
        None = 0,
        ServerSyncResponse = 2,
        ServerCalnoNexGunIdAnnounce = 6,
        ServerCalnoNexGunIdDownload = 7,
        ServerRequestIdIntegrity = 8,
        ServerCalnoNexGunGameInformation = 10,
        ServerStartGame = 11,
        ServerStopGame = 12,
        ServerPing = 13,
        ServerBeep = 14,
        ServerKill = 15,
        ServerRespawn = 16,
        ServerDamage = 17,
        ServerHeal = 18,
        ServerSetStatus = 19,
        ServerPeerReportHitDamaged = 28,
        ServerStatusRequest = 45,
        ServerForceSync = 47,
        ServerRequestDeviceRegistration = 54,
        ServerIrTacticalIdAnnounce = 56,
        ServerIrTacticalIdDownload = 57,
        ServerShock = 59,
        ServerSetStressXValues = 60,
        ServerSetLobbyUsage = 61,
        ServerIrTacticalGame = 63,
        ServerDominationBucketConfig = 65,
        ServerIRBlast = 66,
        ServerTargetConfig = 67,
        ServerSetValue = 68,
        ServerFlash = 72,
        ServerGrenadeInformation = 73,
        ServerGrenadeFlash = 74,
        ServerEnable = 75,
        // Sent by ServerGernadeArm; takes the free code after ServerEnable.
        ServerGrenadeArm = 76,
        ServerUpdateIrTacticalRecord = 77,
        ServerGameInformation = 78,
        ServerDownloadAnnounce = 79,
        ServerDownloadEntity = 80,
        ServerDownloadId = 81,
        ServerHostIntegrityReport = 82,
        ServerHostPeerReportEvent = 86,
        ServerFirmwareAnnounce = 87,
        ServerFirmwareData = 88,
        ServerFirmwareVerifyRequest = 89,
        ServerFirmwarePrepareCommit = 91,
        ServerFirmwareBlankPages = 93,
        ServerFileAnnounce = 94,

        /// <summary>
        /// 96 is also HailMessageType.SMG_Configuration1, so this code carries the same name in
        /// both enums.
        /// </summary>
        SMG_Configuration1 = 96,
        ServerRequestGeneral = 98,
        ResetRequest = 99,

        ServerForceOverride = 100,
        ServerOverrideRelease = 101,
        ServerPreloadInfo = 105,
        ServerPlaySound = 106,
        ServerRespawnPodConfig = 107,

        ServerGameInformationBattleQuestV3 = 108,
        ServerColorPreLoad = 109,
        ServerRolesPreLoad = 110,
        ServerStatusRequestV3 = 111,

        ServerNamesPostLoad = 114
    }

    /// <summary>
    /// Message codes start at 0 with Acknowledgment, while 0 in HailCommandType is None, so a zero
    /// code means something different in each enum.
    /// </summary>
    public enum HailMessageType : short
    {
        Acknowledgment = 0,
        ClientHostSyncRequest = 1,
        ClientCalnoNexGunIdIntegrityReport = 9,

        ClientPing = 13,
        ClientDeviceReset = 21,
        ClientEventStartGame = 22,
        ClientEventEndGame = 23,
        ClientEventHit = 24,
        ClientEventKilled = 25,
        ClientEventHealed = 26,
        ClientEventRespawned = 27,
        ClientEventServerKill = 29,
        ClientEventServerRespawn = 30,
        ClientEventServerDamage = 31,
        ClientEventServerHeal = 32,
        ClientCalnoNexPeriodicStatus = 33,
        ClientStatusResponse = 46,
        ClientDeviceRegistration = 55,
        ClientIrTacticalIdIntegrityReport = 58,
        ClientIrTacticalStatus = 62,
        ClientHostIntegrityReport = 82,
        ClientHostSyncedStatusResponse = 83,
        ClientFirmwareVerifyResponse = 90,
        ClientFirmwareBeginningCommit = 92,
        ClientFileWriteComplete = 95,
        SMG_Configuration1 = 96,
        ClientFaultReport = 97,
        /// <summary>
        /// The V3 status replies, 112 and 113, sit between ServerStatusRequestV3 (111) and
        /// ServerNamesPostLoad (114).
        /// </summary>
        ClientStatusResponseV3Concise = 112,
        ClientStatusResponseV3Verbose = 113
    }

    /// <summary>
    /// Single-bit flags in bits 0 to 6; bit 7 (128) has no name. Combined values add up, so
    /// RequiresAcknowledgment | ContainsAcknowledgment equals 3.
    /// </summary>
    [Flags]
    public enum HailPacketFlags : byte
    {
        None = 0,
        RequiresAcknowledgment = 1,
        ContainsAcknowledgment = 2,
        StaggerResponse = 4,
        // The flags below are named by the commands that set them; they take the next free bits.
        Device = 8,
        PanSpecific = 16,
        RequireTimestamp = 32,
        ExpectsPlayerId = 64
    }
}
