using System;
using System.Collections.Generic;
using PelbeNo.Common.Enums;

namespace TalroDor.Common.Interfaces
{
    /// <summary>
    /// A lighting and sound show with its events and the fields it runs on.
    /// </summary>
    public interface IShow
    {
        Guid Id { get; }
        Guid FacilityId { get; }
        GameModeType GameModeType { get; }
        bool EnableAllGameModes { get; }
        string Name { get; }
        ICollection<IShowEvent> Events { get; }
        ICollection<IShowFacilityField> ShowFacilityFields { get; }
    }
}
