/*
 * The states a message can be in, each with a localized display name. Because the values 0 to 4
 * are fixed explicitly, stored numbers keep their meaning even if members are reordered, and
 * Editing stays 4 although it is listed last.
 */
using System.ComponentModel.DataAnnotations;

namespace TalroDor.Web.Data.Enums
{
    public enum MessageStatus
    {
        [Display(Name = "Queued", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        Queued = 0,

        [Display(Name = "Processing", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        Processing = 1,

        [Display(Name = "Sent", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        Sent = 2,

        [Display(Name = "Error", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        Error = 3,

        [Display(Name = "Editing", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        Editing = 4,
    }
}
