/*
 * Wraps a BarracksSyncState. The sync counts as running in any state other than Off, so there is
 * no separate running flag to keep in step.
 */
namespace TalroDor.Windows.ViewModels.EventArguments
{
    using TalroDor.Windows.ViewModels.Enums;
    using TalroDor.Common.Enums;

    public class BarracksSyncArgs
    {
        public BarracksSyncArgs(BarracksSyncState syncState)
        {
            this.SyncState = syncState;
        }

        public BarracksSyncState SyncState
        {
            get;
            private set;
        }

        public bool IsRunning
        {
            get
            {
                return this.SyncState != BarracksSyncState.Off;
            }
        }
    }
}
