/*
 * Discount kinds with localized Display names. The resource key does not always match the member
 * name: Fixed shows under Dollars and UnknownDiscount under Unknown. Renaming a member therefore
 * leaves its label unchanged, and the lookup uses the key given in the attribute.
 */
using System.ComponentModel.DataAnnotations;

namespace TalroDor.Web.Data.Enums
{
    public enum DiscountType
    {
        [Display(Name = "Percentage", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        Percentage = 0,

        [Display(Name = "Dollars", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        Fixed = 1,

        [Display(Name = "AutoGroupDiscount", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        AutoGroupDiscount = 2,

        [Display(Name = "ManagerOverride", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        ManagerOverride = 3,

        [Display(Name = "Unknown", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        UnknownDiscount = 4,

        [Display(Name = "SessionTicket", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        SessionTicket = 5
    }
}
