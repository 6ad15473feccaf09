/*
 * Command codes are bytes and message codes are ints. Both lie between 106 and 116 and never share
 * a value: 110 sits just before 111, and 113 to 115 alternate between the two enums.
 */
namespace PelbeNo.IO.Ports.Zigbee.LegacyPg.Enums
{
    public enum PgCommandType : byte
    {
        ServerAcknowledgeRegistration = 106,
        ServerQueryVersion = 110,
        ServerSendUpdateDevicePacket = 113,
        ServerImageFrameCheckSequenceResponse = 115,
        ServerStartFirmwareUpdate = 116
    }

    public enum PgMessageType : int
    {
        ClientSyncGun = 107,
        ClientVersionResponse = 111,
        ClientRequestDeviceUpdatePacket = 112,
        ClientRequestImageFrameCheckSequence = 114
    }
}
