/*
 * Describes one recorded armory task: its type, when it occurred, its facility, an optional
 * barracks or device id, a text blob of extra information and whether it marks a discrepancy.
 */
using System;
using TalroDor.Web.Data.Enums;
using TalroDor.Web.FrostyApi.Data.Common.Enums;

namespace TalroDor.Windows.ViewModels.Interfaces
{
    public interface IArmoryTask
    {
        #region Properties

        Guid Id { get; }

        ArmoryTaskType TaskType { get; }

        DateTime OccurredOn { get; }

        Guid FacilityId { get; }

        Guid? BarracksId { get; }

        Guid? ArmoryDeviceId { get; }

        string InfoBlob { get; }

        bool IsDiscrepency { get; }

        #endregion Properties
    }
}
