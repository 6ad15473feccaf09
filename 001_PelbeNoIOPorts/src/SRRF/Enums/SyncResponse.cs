namespace PelbeNo.IO.Ports.SRRF.Enums
{
    /// <summary>
    /// Response to sync request.
    /// </summary>
    public enum SyncResponse : ushort
    {
        /// <summary>
        /// The device was successfully synced..
        /// </summary>
        Success = 0x0000,

        /// <summary>
        /// An undefined error.
        /// </summary>
        UndefinedFailure = 0x0001,

        /// <summary>
        /// The device is not in sync mode.
        /// </summary>
        DeviceNotInSyncMode = 0x0002,

        /// <summary>
        /// The device is already synced to another device.
        /// </summary>
        AlreadySyncedToOtherDevice = 0x0003
    }
}
