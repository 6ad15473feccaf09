using System;
using System.ComponentModel.DataAnnotations;

namespace TalroDor.Web.Data.Enums
{
    /// <summary>
    /// Enumeration of the different 'special events' that can prevent a player from receiving an email.
    /// </summary>
    [Flags]
    public enum AutomaticEmailCancelFlags
    {
        /// <summary>
        /// None is 0, so a value of None has no bits set and cancels nothing; its Order of -1 sorts
        /// it ahead of the real flags.
        /// </summary>
        [Display(Name = "None", Order = -1, ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        None = 0,

        /// <summary>
        /// A player can match several conditions at once, so these are combined bitwise, with
        /// values 1, 2 and 4.
        /// </summary>
        [Display(Name = "HaveAFutureSession", Order = 10, ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        HaveAFutureSession = 1,

        [Display(Name = "HaveAnEliteMembership", Order = 20, ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        HaveAnEliteMembership = 2,

        [Display(Name = "HaveABadSurveyReview", Order = 30, ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        HaveABadSurveyReview = 4,
    }
}
