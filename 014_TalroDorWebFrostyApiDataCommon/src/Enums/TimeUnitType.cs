/*
 * Unit for time values such as IAutomaticEmail delays; the Display Order values place Minutes
 * before Days.
 */
using System.ComponentModel.DataAnnotations;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Enums
{
    public enum TimeUnitType
    {
        [Display(ResourceType = typeof(DisplayResources), Name = "Minutes", Order = 0)]
        Minutes,
        [Display(ResourceType = typeof(DisplayResources), Name = "Days", Order = 1)]
        Days,
    }
}
