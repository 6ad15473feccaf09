/*
 * Links a show to a facility field, giving both ids and the field.
 */
using System;

namespace TalroDor.Common.Interfaces
{
    public interface IShowFacilityField
    {
        Guid ShowId { get; }
        Guid FacilityFieldId { get; }
        IFacilityField FacilityField { get; }
    }
}
