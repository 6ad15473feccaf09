/*
 * Kinds of automatic email, each tagged with FranchiseLicense and optionally NonFranchiseLicense,
 * and shown through a DisplayResources entry with an Order. Every member carries FranchiseLicense.
 * Five of them, NotApplicable, AfterTacticalSession, AfterDraveZoSession, AfterApocalypseSession
 * and BeforeBirthday, also carry NonFranchiseLicense.
 */
using System.ComponentModel.DataAnnotations;
using PelbeNo.Common.Attributes;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Enums
{
    public enum AutomaticEmailType
    {
        /// <summary>
        /// Order -1 places this member ahead of the real email kinds in any list sorted by Order.
        /// </summary>
        [FranchiseLicense]
        [NonFranchiseLicense]
        [Display(ResourceType = typeof(DisplayResources), Order = -1, Name = nameof(DisplayResources.NA))]
        NotApplicable,

        [FranchiseLicense]
        [Display(ResourceType = typeof(DisplayResources), Order = 10, Name = nameof(DisplayResources.AfterAccountCreation))]
        AfterAccountCreation,

        [FranchiseLicense]
        [Display(ResourceType = typeof(DisplayResources), Order = 20, Name = nameof(DisplayResources.AfterPublicReservation))]
        AfterPublicReservation,

        [FranchiseLicense]
        [Display(ResourceType = typeof(DisplayResources), Order = 30, Name = nameof(DisplayResources.AfterPrivateReservation))]
        AfterPrivateReservation,

        [FranchiseLicense]
        [Display(ResourceType = typeof(DisplayResources), Order = 40, Name = nameof(DisplayResources.AfterFirstSession))]
        AfterFirstSession,

        [NonFranchiseLicense]
        [FranchiseLicense]
        [Display(ResourceType = typeof(DisplayResources), Order = 50, Name = nameof(DisplayResources.AfterTacticalSession))]
        AfterTacticalSession,

        [NonFranchiseLicense]
        [FranchiseLicense]
        [Display(ResourceType = typeof(DisplayResources), Order = 60, Name = nameof(DisplayResources.AfterDraveZoSession))]
        AfterDraveZoSession,

        [NonFranchiseLicense]
        [FranchiseLicense]
        [Display(ResourceType = typeof(DisplayResources), Order = 70, Name = nameof(DisplayResources.AfterApocalypseSession))]
        AfterApocalypseSession,

        [FranchiseLicense]
        [Display(ResourceType = typeof(DisplayResources), Order = 80, Name = nameof(DisplayResources.AfterPrivateSession))]
        AfterPrivateSession,

        [FranchiseLicense]
        [Display(ResourceType = typeof(DisplayResources), Order = 90, Name = nameof(DisplayResources.AfterPublicSession))]
        AfterPublicSession,

        [FranchiseLicense]
        [Display(ResourceType = typeof(DisplayResources), Order = 100, Name = nameof(DisplayResources.AfterFirstSurveyResponse))]
        AfterFirstSurveyResponse,

        /// <summary>
        /// The Order values skip from 100 to 150 to 200, so display order follows Order, not the
        /// implicit values 0 to 14.
        /// </summary>
        [NonFranchiseLicense]
        [FranchiseLicense]
        [Display(ResourceType = typeof(DisplayResources), Order = 150, Name = nameof(DisplayResources.BeforeBirthday))]
        BeforeBirthday,

        [FranchiseLicense]
        [Display(ResourceType = typeof(DisplayResources), Order = 200, Name = nameof(DisplayResources.WeeklySummary))]
        WeeklySummary,

        [FranchiseLicense]
        [Display(ResourceType = typeof(DisplayResources), Order = 210, Name = nameof(DisplayResources.MonthlySummary))]
        MonthlySummary,

        /// <summary>
        /// Declared last, so its implicit value is 14, yet its Order of 45 sorts it between
        /// AfterFirstSession (40) and AfterTacticalSession (50) when listed by Order.
        /// </summary>
        [FranchiseLicense]
        [Display(ResourceType = typeof(DisplayResources), Order = 45, Name = nameof(DisplayResources.AfterGrouponReservation))]
        AfterGrouponReservation,
    }
}
