using System.Collections.Generic;
using TalroDor.Common.Interfaces;

namespace TalroDor.Windows.ViewModels.MatchEvents
{
    /// <summary>
    /// A tactical headband's report of health, heart rate and each of its devices' ammunition; it
    /// updates the host device's status and is neither logged nor recorded.
    /// </summary>
    public class MatchEventReportStatusIrTactical : MatchEventBase, IMatchEventReportStatusIrTactical
    {
        public MatchEventReportStatusIrTactical(MatchPageViewModel match, short secondsFromStart, MatchHostDeviceViewModel hostDevice, short health, short heartRate, IEnumerable<IMatchDeviceStatus> matchDeviceStatuses)
            : base(hostDevice, match, 0, secondsFromStart)
        {
            Health = health;
            HeartRate = heartRate;
            MatchDeviceStatuses = matchDeviceStatuses;
            ShouldRecordEvent = false;
        }

        public short Health { get; }

        public short HeartRate { get; }

        public IEnumerable<IMatchDeviceStatus> MatchDeviceStatuses { get; }

        public override string Message => null;

        protected override void ExecuteAction() => HostDevice.UpdateStatus(this);

        protected override void UnexecuteAction() => HostDevice.UndoUpdateStatus();

        /// <summary>
        /// Every report is applied, so none counts as one already executed.
        /// </summary>
        public override bool IsMatchingExecutedEvent(IMatchEvent matchEvent) => false;
    }
}
