/*
 * Filters target devices by connection: all, wired or wireless. All is 0, so it is the default,
 * and it is labelled AllDevices.
 */
using System.ComponentModel.DataAnnotations;

using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;

namespace TalroDor.Common.Enums
{
    public enum TargetDeviceFilter
    {
        [Display(Name = nameof(DisplayResources.AllDevices), ResourceType = typeof(DisplayResources))]
        All,

        [Display(Name = nameof(DisplayResources.Wired), ResourceType = typeof(DisplayResources))]
        Wired,

        [Display(Name = nameof(DisplayResources.Wireless), ResourceType = typeof(DisplayResources))]
        Wireless
    }
}
