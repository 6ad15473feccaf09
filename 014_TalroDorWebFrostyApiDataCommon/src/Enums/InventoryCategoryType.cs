/*
 * Classifies inventory categories, as stored in IInventoryCategory.Type. The first seven members
 * carry Display attributes whose names are keys looked up in the DisplayResources class, so a
 * renamed key must match on both sides.
 */
using System.ComponentModel.DataAnnotations;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Enums
{
    public enum InventoryCategoryType
    {
        [Display(ResourceType = typeof(DisplayResources), Name = "FixedPrice")]
        FixedPrice,
        [Display(ResourceType = typeof(DisplayResources), Name = "CustomPrice")]
        CustomPrice,
        [Display(ResourceType = typeof(DisplayResources), Name = "Session")]
        Session,
        [Display(ResourceType = typeof(DisplayResources), Name = "GiftCard")]
        GiftCard,
        [Display(ResourceType = typeof(DisplayResources), Name = "ManagerCouponRedemption")]
        ManagerCouponRedemption,
        [Display(ResourceType = typeof(DisplayResources), Name = "Membership")]
        Membership,
        [Display(ResourceType = typeof(DisplayResources), Name = "GiftTicket")]
        GiftTicket,
        // Kinds the desktop point of sale tests for (hidden, domes, time extension and person items).
        Custom,
        /// <summary>
        /// Unlike the members above, these carry no Display attribute. Their implicit values
        /// continue from Custom (7), running from 8 here to 11 at Person, so inserting a member
        /// earlier shifts every stored number.
        /// </summary>
        NonInventoried,
        Domes,
        TimeExtension,
        Person,
    }
}
