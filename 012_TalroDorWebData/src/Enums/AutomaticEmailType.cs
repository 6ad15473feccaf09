/*
 * Lists the automatic email kinds. Each is tagged with FranchiseLicense, some are also tagged with
 * NonFranchiseLicense, and each has a localized Display name and an Order. When a consumer sorts
 * by Order, Order sets the display position rather than the numeric value, and the two sequences
 * differ.
 */
using PelbeNo.Common.Attributes;

using System.ComponentModel.DataAnnotations;

namespace TalroDor.Web.Data.Enums
{
    /// <summary>
    /// Enumeration of the set of automatic emails possible.
    /// </summary>
    public enum AutomaticEmailType
    {
        /// <summary>
        /// Order -1 sorts NotApplicable ahead of every real email type. Its resource key is NA
        /// rather than the member name. It is one of five members carrying both license attributes;
        /// the others are the three session summary types and BeforeBirthday.
        /// </summary>
        [FranchiseLicense, NonFranchiseLicense, Display(Name = "NA", Order = -1, ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        NotApplicable = 0,

        [FranchiseLicense, Display(Name = "AfterAccountCreation", Order = 10, ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        AfterAccountCreation = 1,

        [FranchiseLicense, Display(Name = "AfterPublicReservation", Order = 20, ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        AfterPublicReservation = 2,

        [FranchiseLicense, Display(Name = "AfterPrivateReservation", Order = 30, ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        AfterPrivateReservation = 3,

        /// <summary>
        /// AfterGrouponReservation has Order 45 despite its numeric value of 14, so sorted lists
        /// show it between this entry (Order 40) and AfterTacticalSession (Order 50).
        /// </summary>
        [FranchiseLicense, Display(Name = "AfterFirstSession", Order = 40, ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        AfterFirstSession = 4,

        // Session summary emails (Tactical)
        [FranchiseLicense, NonFranchiseLicense, Display(Name = "AfterTacticalSession", Order = 50, ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        AfterTacticalSession = 5,

        // Session summary emails (DraveZo)
        [FranchiseLicense, NonFranchiseLicense, Display(Name = "AfterDraveZoSession", Order = 60, ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        AfterDraveZoSession = 6,

        // Session summary emails (Apocalypse)
        [FranchiseLicense, NonFranchiseLicense, Display(Name = "AfterApocalypseSession", Order = 70, ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        AfterApocalypseSession = 7,

        [FranchiseLicense, Display(Name = "AfterPrivateSession", Order = 80, ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        AfterPrivateSession = 8,

        [FranchiseLicense, Display(Name = "AfterPublicSession", Order = 90, ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        AfterPublicSession = 9,

        [FranchiseLicense, Display(Name = "AfterFirstSurveyResponse", Order = 100, ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        AfterFirstSurveyResponse = 10,

        /// <summary>
        /// Order jumps from 100 to 150 here, leaving unused positions between the survey and
        /// birthday entries.
        /// </summary>
        [FranchiseLicense, NonFranchiseLicense, Display(Name = "BeforeBirthday", Order = 150, ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        BeforeBirthday = 11,

        [FranchiseLicense, Display(Name = "WeeklySummary", Order = 200, ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        WeeklySummary = 12,

        [FranchiseLicense, Display(Name = "MonthlySummary", Order = 210, ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        MonthlySummary = 13,

        /// <summary>
        /// Takes the next free numeric value, 14, so the existing values stay unchanged; Order 45
        /// places it right after AfterFirstSession.
        /// </summary>
        [FranchiseLicense, Display(Name = "AfterGrouponReservation", Order = 45, ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        AfterGrouponReservation = 14,
    }
}
