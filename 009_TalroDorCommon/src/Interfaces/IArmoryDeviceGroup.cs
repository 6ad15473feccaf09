using System;
using PelbeNo.Common.Enums;

namespace TalroDor.Common.Interfaces
{
    /// <summary>
    /// A named group of armory devices at a facility; an accessory group holds the accessories of kits.
    /// </summary>
    public interface IArmoryDeviceGroup
    {
        Guid Id { get; }
        Guid FacilityId { get; }
        bool IsAccessory { get; }
        string Name { get; }
        TeamColor TeamColor { get; }
        DateTime? LastUpdated { get; }
    }
}
