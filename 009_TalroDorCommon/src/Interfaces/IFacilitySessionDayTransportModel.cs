using System;
using PelbeNo.Common.Enums;

namespace TalroDor.Common.Interfaces
{
    /// <summary>
    /// One session on a day's schedule. SessionDateTime is in UTC; SessionDateTimeLocal is in
    /// TimeZoneInfo.
    /// </summary>
    public interface IFacilitySessionDayTransportModel
    {
        Guid FacilityId { get; }
        Guid SessionId { get; }
        string Name { get; }
        DateTime SessionDateTime { get; }
        DateTime SessionDateTimeLocal { get; }
        int AssignedSlots { get; }
        int MaximumSlots { get; set; }
        SessionMode SessionMode { get; }
        TimeZoneInfo TimeZoneInfo { get; }
        TimeSpan SessionDuration { get; }
        Guid FieldId { get; }
        string FieldName { get; }
    }
}
