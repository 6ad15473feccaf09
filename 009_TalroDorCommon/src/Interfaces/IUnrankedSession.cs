using System;

namespace TalroDor.Common.Interfaces
{
    /// <summary>
    /// A session played without ranking, with its slot counts.
    /// </summary>
    public interface IUnrankedSession
    {
        Guid Id { get; }
        Guid FacilityId { get; }
        string Name { get; }
        DateTime SessionDate { get; }
        int AssignedSlotCount { get; }
        int MaximumSlotCount { get; }
    }
}
