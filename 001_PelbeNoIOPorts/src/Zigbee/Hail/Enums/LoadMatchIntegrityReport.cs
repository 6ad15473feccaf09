namespace PelbeNo.IO.Ports.Zigbee.Hail.Enums
{
    public enum LoadMatchIntegrityReport : byte
    {
        /// <summary>
        /// Success is 0, and every nonzero value names a failure reason.
        /// </summary>
        Success = 0,
        NoGameConfigurationReceived = 1,
        NoAnnounceReceived = 2,
        HaveNotReceivedAllRecords = 3,
        CrcFailure = 4,

        /// <summary>
        /// A host that misses records or ids asks for the ids again.
        /// </summary>
        ResendIds = HaveNotReceivedAllRecords,
        ServerPlayerIdMissing = HaveNotReceivedAllRecords,
        ResendRequested = HaveNotReceivedAllRecords,
        Normal = Success,
        HostReset = 5
    }
}
