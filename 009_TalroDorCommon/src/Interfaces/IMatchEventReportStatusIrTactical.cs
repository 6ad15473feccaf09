/*
 * Status report event carrying heart rate, health and a status for each device listed.
 */
using System.Collections.Generic;

namespace TalroDor.Common.Interfaces
{
    public interface IMatchEventReportStatusIrTactical : IMatchEvent
    {
        short HeartRate { get; }

        short Health { get; }

        IEnumerable<IMatchDeviceStatus> MatchDeviceStatuses { get; }
    }
}
