/*
 * Flags for conditions that can cancel an automatic email; set bits combine with |.
 */
using System;
using System.ComponentModel.DataAnnotations;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Enums
{
    [Flags]
    public enum AutomaticEmailCancelFlags
    {
        /// <summary>
        /// Zero, since 0 &lt;&lt; 0 is 0; HasFlag(None) is true for any value. Order -1 sorts it
        /// before the real flags.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Order = -1, Name = nameof(DisplayResources.None))]
        None = (0 << 0),

        [Display(ResourceType = typeof(DisplayResources), Order = 10, Name = nameof(DisplayResources.HaveAFutureSession))]
        HaveAFutureSession = (1 << 0),

        [Display(ResourceType = typeof(DisplayResources), Order = 20, Name = nameof(DisplayResources.HaveAnEliteMembership))]
        HaveAnEliteMembership = (1 << 1),

        [Display(ResourceType = typeof(DisplayResources), Order = 30, Name = nameof(DisplayResources.HaveABadSurveyReview))]
        HaveABadSurveyReview = (1 << 2),
    }
}
