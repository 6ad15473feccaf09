/*
 * Company-level record, referenced by CompanyId elsewhere, holding the company name, mail message
 * limit, membership switch, ActiveDemand API key and three ActiveDemand form ids.
 */
using System;

namespace TalroDor.Web.FrostyApi.Data.Common.Interfaces
{
    public interface ICompany
    {
        Guid Id { get; set; }

        string Name { get; set; }

        int MailMessageLimit { get; set; }

        bool MembershipSystemEnabled { get; set; }

        string ActiveDemandApiKey { get; set; }

        string ActiveDemandReservationFormId { get; set; }
        string ActiveDemandSummaryFormId { get; set; }
        string ActiveDemandSurveyFormId { get; set; }
    }
}
