/*
 * Stages of a member license request, with each member after the first labeled through
 * DisplayResources.
 */
using System.ComponentModel.DataAnnotations;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Common.Enums {
    /// <summary>
    /// Enumeration of member license request status.
    /// </summary>
    public enum LicenseRequestStatus {
        /// <summary>
        /// NotRequested is 0, the default, and has no Display attribute, so it has no resource
        /// label.
        /// </summary>
        NotRequested,
        /// <summary>
        /// AwaitingSupport is shown with the AwaitingApproval label, not one matching its own name.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = "AwaitingApproval")]
        AwaitingSupport,
        [Display(ResourceType = typeof(DisplayResources), Name = "AwaitingPayment")]
        AwaitingPayment,
        [Display(ResourceType = typeof(DisplayResources), Name = "Approved")]
        Approved,
        [Display(ResourceType = typeof(DisplayResources), Name = "Declined")]
        Declined
    }
}
