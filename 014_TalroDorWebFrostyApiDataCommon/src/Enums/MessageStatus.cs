/*
 * Tracks a message's state, with each member's display name looked up by key in DisplayResources.
 * Values are implicit, Queued 0 through Editing 4, so reordering the members changes the numbers
 * already stored.
 */
using System.ComponentModel.DataAnnotations;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Enums
{
    public enum MessageStatus
    {
        [Display(Name = "Queued", ResourceType = typeof(DisplayResources))]
        Queued,
        [Display(Name = "Processing", ResourceType = typeof(DisplayResources))]
        Processing,
        [Display(Name = "Sent", ResourceType = typeof(DisplayResources))]
        Sent,
        [Display(Name = "Error", ResourceType = typeof(DisplayResources))]
        Error,
        [Display(Name = "Editing", ResourceType = typeof(DisplayResources))]
        Editing
    }
}
