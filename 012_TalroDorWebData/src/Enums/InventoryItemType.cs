/*
 * Enumerates the kinds of inventory item, each shown through the DisplayResources entry its
 * attribute names; values run from FixedPrice as 0 to GiftCard as 3.
 */
using System.ComponentModel.DataAnnotations;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Enums
{
    public enum InventoryItemType
    {
        [Display(ResourceType = typeof(DisplayResources), Name = "FixedPrice")] FixedPrice,
        [Display(ResourceType = typeof(DisplayResources), Name = "CustomPrice")] CustomPrice,
        [Display(ResourceType = typeof(DisplayResources), Name = "Session")] Session,
        [Display(ResourceType = typeof(DisplayResources), Name = "GiftCard")] GiftCard
    }
}
