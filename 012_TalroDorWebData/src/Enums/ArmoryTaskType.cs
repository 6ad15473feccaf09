/*
 * Lists armory task kinds, each with a Display name whose resource key equals the member name. The
 * values 0 to 6 are assigned explicitly, so stored numbers keep their meaning if members are
 * reordered. Location tasks cover add and delete, group tasks cover add, update and delete, and
 * ClientInfoUpdate and ProductInsert are single kinds.
 */
using TalroDor.Web.Common;
using System.ComponentModel.DataAnnotations;

namespace TalroDor.Web.Data.Enums
{
    /// <summary>
    /// The different types of tasks that might exist within an armory queue.
    /// </summary>
    public enum ArmoryTaskType
    {
        [Display(Name = "LocationAdd", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        LocationAdd = 0,

        [Display(Name = "LocationDelete", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        LocationDelete = 1,

        [Display(Name = "ClientInfoUpdate", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        ClientInfoUpdate = 2,

        [Display(Name = "GroupAdd", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        GroupAdd = 3,

        [Display(Name = "GroupUpdate", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        GroupUpdate = 4,

        [Display(Name = "GroupDelete", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        GroupDelete = 5,

        [Display(Name = "ProductInsert", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        ProductInsert = 6,
    }
}
