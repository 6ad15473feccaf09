using System;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Enums
{
    [Flags]
    public enum StatusRequestFlags : byte
    {
        /// <summary>
        /// A device replies only when its sync state and its game state each match a set bit, so a
        /// request with no bits set in one pair gets no reply; All is 0x0F.
        /// </summary>
        RespondNotSynced = 1 << 0,
        RespondSynced = 1 << 1,
        RespondNotInGame = 1 << 2,
        RespondInGame = 1 << 3,
        AllSyncedStatus = RespondNotSynced | RespondSynced,
        AllGameStatus = RespondNotInGame | RespondInGame,
        All = AllSyncedStatus | AllGameStatus,

        // What a target's status reply carries.
        BatteryLevel = 1 << 4,
        Sensors = 1 << 5,
        SignalStrength = 1 << 6,
        DeviceVersion = 1 << 7,
        BatteryAndStatus = BatteryLevel | Sensors,
        VersionAndDateTime = DeviceVersion,
        IncludeApplicationVersion = DeviceVersion,
        IncludeCommunicationStatus = SignalStrength,

        // The other version's names for the same four reply parts, as its target and host
        // status requests ask for all four.
        StartLED = BatteryLevel,
        GroupMode = Sensors,
        SessionId = SignalStrength,
        AppVersion = DeviceVersion,
        PingBeep = BatteryLevel,
        RequestBackupData = Sensors,
        RequestRoleData = SignalStrength,
        RededicateDevice = DeviceVersion
    }

    [Flags]
    public enum StatusRequestV3Flags : byte
    {
        /// <summary>
        /// None is 0; RequestConcise selects which V3 status response a device replies with.
        /// </summary>
        None            = 0,
        RequestRevisions  = 1 << 0,
        RequestConcise = 1 << 1
    }
}
