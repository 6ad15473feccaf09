/*
 * Kinds of armory task, each shown through a DisplayResources entry.
 */
using System.ComponentModel.DataAnnotations;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Enums
{
    public enum ArmoryTaskType
    {
        /// <summary>
        /// Values are implicit, from 0 for LocationAdd to 6 for ProductInsert in declaration order,
        /// so inserting or reordering members changes every stored number after that point.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.LocationAdd))]
        LocationAdd,

        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.LocationDelete))]
        LocationDelete,

        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.ClientInfoUpdate))]
        ClientInfoUpdate,

        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.GroupAdd))]
        GroupAdd,

        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.GroupUpdate))]
        GroupUpdate,

        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.GroupDelete))]
        GroupDelete,

        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.ProductInsert))]
        ProductInsert,
    }
}
