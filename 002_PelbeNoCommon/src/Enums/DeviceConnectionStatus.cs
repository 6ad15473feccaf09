namespace PelbeNo.Common.Enums
{
    /// <summary>
    /// The connection states a device can be in when queried from the Device WatchDog service.
    ///
    /// NOTE: The numerical values are the order that you want the LINQ query sorted in the
    /// KioskInstanceRequestHandlerSoap.cs file
    /// </summary>
    public enum DeviceConnectionStatus
    {
        /// <summary>
        /// Device is in a intermediate state while it is waiting on the status from the device.  Typically: Offline
        /// </summary>
        WaitingOnStatus = 0,

        /// <summary>
        /// Device is completely offline and will require reconnecting
        /// </summary>
        Offline = 1,

        /// <summary>
        /// Device is connected to the host and is ready to be used
        /// </summary>
        SyncedAndReady = 2,

        /// <summary>
        /// Device is connected to the host and is in a game
        /// </summary>
        SyncedAndInGame = 3,

        /// <summary>
        /// Device is connected to another host instance
        /// </summary>
        SyncedToAnotherHost = 4,

        /// <summary>
        /// Device is connected to another host instance and is in a game
        /// </summary>
        SyncedToAnotherHostInGame = 5,

         /// <summary>
        /// Device is near the host but is waiting to get into the event queue
        /// </summary>
        InQueue = 6,

        // Members the other parts use; numbers after those already given.
        Checking = 7,
        Connected = 8,
        ConnectedAsOffline = 9,
        ConnectingException = 10,
        Disconnected = 11,
        Error = 12,
        Good = 13,
        InGame = 14,
        LostConnection = 15,
        OK = 16,
        PoweredOff = 17,
        RunningNetworkedOffline = 18,
        Unready = 19,
        Unsupported = 20,
        Waiting = 21,
        SyncedToHost = 22,
        SyncedToHostByAddress = 23,
        SyncedToAnotherHostByAddress = 24,
        UnexpectedDisconnect = 25,

        // The high volume and live-load screens' names: a device ready for a game, in one, or
        // back out of one.
        Ready = SyncedAndReady,
        Available = SyncedAndReady,
        NotInGame = SyncedAndReady,
        Playing = SyncedAndInGame,
        Reloaded = SyncedAndInGame,
        Synced = SyncedAndReady,

        /// <summary>
        /// No status known; it never replaces the one shown.
        /// </summary>
        Unknown = 26,

        /// <summary>
        /// A device that stopped answering; it is never shown as the status.
        /// </summary>
        TimedOut = 27,
    }
}
