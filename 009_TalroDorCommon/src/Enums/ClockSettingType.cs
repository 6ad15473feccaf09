/*
 * Two clock formats, each labelled for display by the DisplayResources entry its Display attribute
 * names.
 */
using System.ComponentModel.DataAnnotations;

using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;

namespace TalroDor.Common.Enums
{
    public enum ClockSettingType
    {
        [Display(Name = nameof(DisplayResources.TwelveHour), ResourceType = typeof(DisplayResources))]
        TwelveHours,

        [Display(Name = nameof(DisplayResources.TwentyFourHour), ResourceType = typeof(DisplayResources))]
        TwentyFourHours
    }
}
