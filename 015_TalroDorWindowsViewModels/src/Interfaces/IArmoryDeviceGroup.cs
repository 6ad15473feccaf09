/*
 * Describes a named group of armory devices within one facility, with a team color and an
 * accessory flag.
 */
using System;
using PelbeNo.Common.Enums;

namespace TalroDor.Windows.ViewModels.Interfaces
{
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
