/*
 * Groups licensed features into three tiers, each labelled through a localized display resource.
 */
using System.ComponentModel.DataAnnotations;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Common.Enums {
    public enum LicenseFeatureGrouping {
        [Display(ResourceType = typeof(DisplayResources), Name = "Professional")]
        Pro = 1,
        [Display(ResourceType = typeof(DisplayResources), Name = "Tactical")]
        Tactical = 2,
        [Display(ResourceType = typeof(DisplayResources), Name = "Apocalypse")]
        Apocalypse = 3
    }
}
