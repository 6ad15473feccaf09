namespace TalroDor.Common.Enums
{
    /// <summary>
    /// States of the sync with the Barracks service.
    /// </summary>
    public enum BarracksSyncState
    {
        Off,
        WaitingOnTaskQueue,
        Running,
        Sychronizing = 3,
        Updating = 4,
        SyncingShowFields = 5,

        /// <summary>
        /// The armory task and show services start from the default state and sync only from Ready
        /// or Idle, and BarracksSyncArgs counts every state but None as running: all name Off.
        /// </summary>
        None = Off,
        Idle = Off,
        Ready = Off
    }
}
