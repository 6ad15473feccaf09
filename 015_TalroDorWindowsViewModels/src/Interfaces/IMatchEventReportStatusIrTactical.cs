/*
 * A status report event that carries heart rate, health and a list of device statuses.
 */
using System.Collections.Generic;

namespace TalroDor.Windows.ViewModels.Interfaces
{
    public interface IMatchEventReportStatusIrTactical : IMatchEvent
    {
        #region Properties

        short HeartRate { get; }

        short Health { get; }

        IEnumerable<IMatchDeviceStatus> MatchDeviceStatuses { get; }

        #endregion Properties
    }
}
