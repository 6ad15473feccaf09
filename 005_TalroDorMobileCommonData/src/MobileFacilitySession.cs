/*
 * Represents a facility session for the mobile client, built from either a session day or an
 * unranked session. It adds display text and a local time on top of the copied values.
 */
using TalroDor.Common.Interfaces;
using System;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;

namespace TalroDor.Mobile.Common.Data
{
    public class MobileFacilitySession : IFacilitySessionDayTransportModel
    {
        public MobileFacilitySession() { }

        public MobileFacilitySession(IFacilitySessionDayTransportModel facilitySessionDay)
        {
            FacilityId = facilitySessionDay.FacilityId;
            Name = facilitySessionDay.Name;
            SessionId = facilitySessionDay.SessionId;
            AssignedSlots = facilitySessionDay.AssignedSlots;
            MaximumSlots = facilitySessionDay.MaximumSlots;
            SessionMode = facilitySessionDay.SessionMode;
            TimeZoneInfo = facilitySessionDay.TimeZoneInfo;
            SessionDuration = facilitySessionDay.SessionDuration;
            FieldId = facilitySessionDay.FieldId;
            FieldName = facilitySessionDay.FieldName;
            SessionDateTime = facilitySessionDay.SessionDateTime;
        }

        /// <summary>
        /// Values the unranked source lacks keep their defaults: SessionDuration is zero, FieldId
        /// is Guid.Empty and FieldName is null. The zone is TimeZoneInfo.Local of the machine
        /// running this code, and SessionMode is Unranked.
        /// </summary>
        public MobileFacilitySession(IUnrankedSession unrankedSession)
        {
            FacilityId = unrankedSession.FacilityId;
            Name = unrankedSession.Name;
            SessionId = unrankedSession.Id;
            SessionDateTime = unrankedSession.SessionDate;
            AssignedSlots = unrankedSession.AssignedSlotCount;
            MaximumSlots = unrankedSession.MaximumSlotCount;
            TimeZoneInfo = TimeZoneInfo.Local;
            SessionMode = SessionMode.Unranked;
        }

        public Guid FacilityId { get; set; }
        public Guid SessionId { get; set; }
        public string Name { get; set; }
        public DateTime SessionDateTime { get; set; }
        public int AssignedSlots { get; set; }
        public int MaximumSlots { get; set; }
        public SessionMode SessionMode { get; set; }
        public TimeSpan SessionDuration { get; set; }
        public Guid FieldId { get; set; }
        public string FieldName { get; set; }
        /// <summary>
        /// For example, Name "Evening" with 7 assigned and 12 maximum slots gives "Evening - 7/12".
        /// </summary>
        public string NameDisplay => $"{Name} - {AssignedSlots}/{MaximumSlots}";
        public TimeZoneInfo TimeZoneInfo { get; set; }
        /// <summary>
        /// Computed on each read from SessionDateTime and TimeZoneInfo, so both must be set first.
        /// The parameterless constructor leaves TimeZoneInfo null.
        /// </summary>
        public DateTime SessionDateTimeLocal => SessionDateTime.ConvertTimeFromUtcIgnoreDst(TimeZoneInfo);
    }
}
