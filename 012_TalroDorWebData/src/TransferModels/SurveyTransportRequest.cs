/*
 * Defines a one-week survey window for a facility. The window is either counted back a number of
 * weeks from the current week or given as explicit start and end times.
 */
using System;
using PelbeNo.Common.Extensions;
using TalroDor.Web.Data.Models;

namespace TalroDor.Web.Data.TransferModels
{
    public class SurveyTransportRequest
    {
        public SurveyTransportRequest(Facility facility, int index)
        {
            // Index 0 starts on the day that StartOfWeek(Monday) returns for the current UTC time,
            // index 1 a week earlier, and so on. Each window opens at 09:00 and ends seven days
            // later.
            StartDateTime = DateTime.UtcNow.StartOfWeek(DayOfWeek.Monday).AddDays(-7 * index).Date.AddHours(9);
            EndDateTime = StartDateTime.AddDays(7);

            Facility = facility;
        }

        public SurveyTransportRequest(Facility facility, DateTime startDateTime, DateTime endDateTime)
        {
            Facility = facility;
            StartDateTime = startDateTime;
            EndDateTime = endDateTime;
        }

        public Facility Facility { get; }

        /// <summary>
        /// Throws if the request was built with a null facility.
        /// </summary>
        public Guid FacilityId => Facility.Id;

        public DateTime StartDateTime { get; }

        public DateTime EndDateTime { get; }
    }
}
