/*
 * Pairs a mission card with a facility field, giving both ids and the field itself.
 */
using System;

namespace TalroDor.Common.Interfaces
{
    public interface IMissionCardFacilityField
    {
        Guid MissionCardId { get; }
        Guid FacilityFieldId { get; }
        IFacilityField FacilityField { get; }
    }
}
