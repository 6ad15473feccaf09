/*
 * Main page backgrounds with DisplayResources labels. Display Order gives each a sort position
 * that differs from its stored value.
 */
using System.ComponentModel.DataAnnotations;

namespace TalroDor.Common.Enums
{
    public enum MainPageBackgroundType
    {
        // we do not remove this
        [Display(Name = "Random", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources),
            Order = 0)]
        Random = 0,

        /// <summary>
        /// Sorting by Order gives SMG (10), M4 (20), Barracuda (30), Heroblast (40), Invictus (50),
        /// Valkyrie (60), while their values run 1 to 6 in declaration order.
        /// </summary>
        [Display(Name = "SMG",
            ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources), Order = 10)]
        SMG = 1,

        [Display(Name = "Invictus",
            ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources), Order = 50)]
        Invictus = 2,

        [Display(Name = "HeroBlast",
            ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources), Order = 40)]
        Heroblast = 3,

        [Display(Name = "Barracuda",
            ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources), Order = 30)]
        Barracuda = 4,

        /// <summary>
        /// M4 takes its label from the irM4 resource key.
        /// </summary>
        [Display(Name = "irM4", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources),
            Order = 20)]
        M4 = 5,

        [Display(Name = "Valkyrie",
            ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources), Order = 60)]
        Valkyrie = 6,

        /// <summary>
        /// HighVisibility has value 100 and Order 1000, so it sorts after every other background.
        /// </summary>
        [Display(Name = "HighVisibility",
            ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources), Order = 1000)]
        HighVisibility = 100,
    }
}
