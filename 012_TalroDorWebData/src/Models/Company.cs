/*
 * Company entity: a name labelled through DisplayResources.CompanyName, a mail message limit, a
 * membership on/off flag, an API key with three form identifiers, and collections of facilities,
 * company users and OAuth connections that point back to it.
 */
using TalroDor.Web.Common.Attributes;
using System.ComponentModel.DataAnnotations;
using System;
using System.Collections.Generic;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models
{
    public class Company : ICompany
    {
        public Company()
        {
            // Assigning the key here makes each new instance identifiable before it is first
            // saved.
            Id = Guid.NewGuid();
        }

        [Key]
        [ScaffoldColumn(false)]
        public Guid Id { get; set; }

        [RequiredLocalized]
        [Display(Name = nameof(DisplayResources.CompanyName), ResourceType = typeof(DisplayResources))]
        public string Name { get; set; }

        public int MailMessageLimit { get; set; }

        public bool MembershipSystemEnabled { get; set; }

        public virtual ICollection<Facility> Facilities { get; set; }

        public virtual ICollection<CompanyUser> CompanyUsers { get; set; }

        public virtual ICollection<CompanyOAuthConnection> CompanyOAuthConnections { get; set; }

        #region ActiveDemand Settings
        public string ActiveDemandApiKey { get; set; }
        public string ActiveDemandReservationFormId { get; set; }
        public string ActiveDemandSummaryFormId { get; set; }
        public string ActiveDemandSurveyFormId { get; set; }
        #endregion
    }
}
