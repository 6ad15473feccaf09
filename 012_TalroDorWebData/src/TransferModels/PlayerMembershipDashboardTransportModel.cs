/*
 * Counts of new, lost and current elite members for the facility given by FacilityId.
 */
using TalroDor.Common.Extensions;
using System;
using System.Dynamic;

namespace TalroDor.Web.Data.TransferModels
{
    public class PlayerMembershipDashboardTransportModel
    {
        public int TotalEliteNewMembers { get; set; }
        public int TotalEliteLostMembers { get; set; }
        public int TotalEliteCurrentMembers { get; set; }
        public Guid FacilityId { get; set; }
    }
}
