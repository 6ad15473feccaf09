using System.Collections.Generic; using PelbeNo.Common.Languages; using System.ComponentModel.DataAnnotations;

namespace TalroDor.Web.Data.Enums
{
    /// <summary>
    /// Different order status of TalroDor.Web.Data shooter portal
    /// </summary>
    public enum OrderStatus
    {
        /// <summary>
        /// Order is created, User has not paid for the order.
        /// </summary>
        [Display(Name = "NotPaid", ResourceType = typeof(DisplayResources))]
        UnPaid = 0,

        /// <summary>
        /// Order is fully paid by the user.
        /// </summary>
        [Display(Name = "Paid", ResourceType = typeof(DisplayResources))]
        Paid = 1,

        /// <summary>
        /// Order is partially fullfilled, User has paid some installments for the order.
        /// </summary>
        [Display(Name = "PartiallyPaid", ResourceType = typeof(DisplayResources))]
        PartiallyPaid = 2,

        /// <summary>
        /// Order was refunded
        /// </summary>
        [Display(Name = "Refunded", ResourceType = typeof(DisplayResources))]
        Refunded = 3,

        /// <summary>
        /// Order is paid by external POS
        /// </summary>
        [Display(Name = "ExternalPOS", ResourceType = typeof(DisplayResources))]
        PaidExternalPointOfSale = 4,

        /// <summary>
        /// Order is paid free
        /// </summary>
        [Display(Name = "Free", ResourceType = typeof(DisplayResources))]
        PaidFree = 5
    }
}
