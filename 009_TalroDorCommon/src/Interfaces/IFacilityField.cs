/*
 * Read-only view of a facility field: its key, its facility and its name.
 */
using System;

namespace TalroDor.Common.Interfaces
{
    public interface IFacilityField
    {
        Guid Id { get; }
        Guid FacilityId { get; }
        string Name { get; }
    }
}
