/*
 * Inventory category kinds, each with a Display name read from DisplayResources under a key that
 * always matches the member name. The values run 0 to 6 with no gaps. Because they are assigned
 * explicitly, adding a member at the end leaves existing stored values unchanged, while reusing a
 * number would make two members compare equal.
 */
using System.ComponentModel.DataAnnotations;

namespace TalroDor.Web.Data.Enums
{
    public enum InventoryCategoryType
    {
        [Display(Name = "FixedPrice", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        FixedPrice = 0,
        
        [Display(Name = "CustomPrice", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        CustomPrice = 1,
        
        [Display(Name = "Session", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        Session = 2,
        
        [Display(Name = "GiftCard", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        GiftCard = 3,

        [Display(Name = "ManagerCouponRedemption", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        ManagerCouponRedemption = 4,

        [Display(Name = "Membership", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        Membership = 5,
        
        [Display(Name = "GiftTicket", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        GiftTicket = 6,
    }
}
