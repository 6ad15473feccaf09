/*
 * Wraps a session summary and converts its FacilitySessionDate from UTC to the facility's time
 * zone on every read, walking FacilitySession, FacilityField and Facility.
 */
using TalroDor.Web.Data.Models;
using PelbeNo.Common.Extensions;
using System;

namespace TalroDor.Web.Data.TransferModels
{
    public class OperationalDashboardTransportModel
    {
        public FacilitySessionSummary FacilitySessionSummary { get; set; }

        public DateTime LocalSessionDate => FacilitySessionSummary.FacilitySessionDate.ConvertTimeFromUtcIgnoreDst(FacilitySessionSummary.FacilitySession.FacilityField.Facility.TimeZoneInfo);
    }
}
