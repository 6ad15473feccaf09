/*
 * Two time units, Minutes and Days. Their Display Order matches their numeric values, and their
 * names are read from DisplayResources.
 */
using System.ComponentModel.DataAnnotations;

namespace TalroDor.Web.Data.Enums
{
    /// <summary>
    /// Represents various time units.
    /// </summary>
    public enum TimeUnitType
    {
        [Display(Name = "Minutes", Order = 0, ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        Minutes = 0,

        [Display(Name = "Days", Order = 1, ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        Days = 1,
    }
}
