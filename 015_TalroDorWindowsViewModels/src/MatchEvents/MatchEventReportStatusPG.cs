/*
 * Match event carrying a device's current ammo and total shot count; executing hands the whole
 * event to the host device's UpdateStatus, undoing calls UndoUpdateStatus, and it has no message
 * text.
 */
using TalroDor.Windows.ViewModels.Interfaces;
using TalroDor.Common.Interfaces;
using IMatchEvent = TalroDor.Common.Interfaces.IMatchEvent;

namespace TalroDor.Windows.ViewModels.MatchEvents
{
    using Windows.ViewModels;

    public class MatchEventReportStatusPG : MatchEventBase, IMatchEventReportStatusPG
    {
        public MatchEventReportStatusPG()
        {
            // Both constructors clear ShouldRecordEvent, so status reports are marked not to be
            // recorded.
            ShouldRecordEvent = false;
        }

        /// <summary>
        /// The event index is fixed at 0 instead of coming from the caller.
        /// </summary>
        public MatchEventReportStatusPG(MatchPageViewModel match, short secondsFromStart, MatchHostDeviceViewModel hostDevice, short currentAmmo, short totalShotCount)
            : base(hostDevice, match, 0, secondsFromStart, false)
        {
            CurrentAmmo = currentAmmo;
            TotalShotCount = totalShotCount;
            ShouldRecordEvent = false;
        }

        public override string Message
        {
            get { return null; }
        }

        public short CurrentAmmo { get { return GetValue(() => CurrentAmmo); } set { SetValue(() => CurrentAmmo, value); } }
        public short TotalShotCount { get { return GetValue(() => TotalShotCount); } set { SetValue(() => TotalShotCount, value); } }
      
        protected override void ExecuteAction()
        {
            HostDevice.UpdateStatus(this);
        }

        protected override void UnexecuteAction()
        {
            HostDevice.UndoUpdateStatus();
        }

        /// <summary>
        /// Never matches an executed event, whatever is passed in.
        /// </summary>
        public override bool IsMatchingExecutedEvent(IMatchEvent matchEvent)
        {
            return false;
        }
    }
}
