/*
 * Answers to how a person heard about the business. Each member is labelled for display by a
 * DisplayResources entry through its Display attribute and carries a fixed explicit number from 0
 * to 11, so reordering members does not change their values.
 */
using System.ComponentModel.DataAnnotations;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Common.Enums
{
    public enum Advertisment
    {
        /// <summary>
        /// The zero member, which an unset field of this type holds, is labelled with the
        /// HearAboutUs resource rather than a resource named after itself.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = "HearAboutUs")]
        NotSpecified = 0,

        [Display(ResourceType = typeof(DisplayResources), Name = "InternetSearch")]
        InternetSearch = 1,

        [Display(ResourceType = typeof(DisplayResources), Name = "FacebookOrYouTube")]
        FacebookOrYouTube = 2,

        [Display(ResourceType = typeof(DisplayResources), Name = "Billboard")]
        Billboard = 3,

        [Display(ResourceType = typeof(DisplayResources), Name = "TheaterAd")]
        TheaterAd = 4,

        [Display(ResourceType = typeof(DisplayResources), Name = "BuildingSign")]
        BuildingSign = 5,

        [Display(ResourceType = typeof(DisplayResources), Name = "Friend")]
        Friend = 6,

        [Display(ResourceType = typeof(DisplayResources), Name = "Restaurant")]
        Restaurant = 7,

        [Display(ResourceType = typeof(DisplayResources), Name = "CorporateOuting")]
        CorporateOuting = 8,

        [Display(ResourceType = typeof(DisplayResources), Name = "Brochure")]
        Brochure = 9,

        [Display(ResourceType = typeof(DisplayResources), Name = "RadioOrTv")]
        RadioOrTv = 10,

        [Display(ResourceType = typeof(DisplayResources), Name = "Other")]
        Other = 11
    }
}
