/*
 * Kinds of discount, each shown through a DisplayResources entry, with implicit values 0 to 5 in
 * declaration order.
 */
using System.ComponentModel.DataAnnotations;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Enums
{
    public enum DiscountType
    {
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.Percentage))]
        Percentage,

        /// <summary>
        /// Fixed takes its label from the Dollars resource, not from a resource named after the
        /// member.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.Dollars))]
        Fixed,

        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.AutoGroupDiscount))]
        AutoGroupDiscount,

        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.ManagerOverride))]
        ManagerOverride,

        /// <summary>
        /// The member is UnknownDiscount, but its label comes from the resource named Unknown.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.Unknown))]
        UnknownDiscount,

        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.SessionTicket))]
        SessionTicket,
    }
}
