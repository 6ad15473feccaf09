namespace TalroDor.Common.Enums
{
    /// <summary>
    /// States of the sync with the Barracks service.
    /// </summary>
    public enum BarracksSyncState
    {
        Off,
        WaitingOnTaskQueue,
        Running
    }
}
