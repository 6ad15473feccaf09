/*
 * Wraps a barracks sync state and derives from it whether a sync is currently running.
 */
using TalroDor.Common.Enums;

namespace TalroDor.Common.EventArguments
{
    public class BarracksSyncArgs
    {
        public BarracksSyncArgs(BarracksSyncState syncState)
        {
            SyncState = syncState;
        }

        public BarracksSyncState SyncState { get; private set; }

        /// <summary>
        /// Any state other than None counts as running, so every other enum value reads as running.
        /// </summary>
        public bool IsRunning { get => SyncState != BarracksSyncState.None; }
    }
}
