using System;

namespace TalroDor.Web.FrostyApi.Data.Common.Interfaces
{
    /// <summary>
    /// Use this to associate a coupon with an order item.  This table is
    /// to be used to prevent more than one use of a coupon.
    /// </summary>
    public interface IOrderItemCoupon
    {
        #region Public Properties

        /// <summary>
        /// Unqiue Id of table.
        /// </summary>
        Guid Id { get; set; }

        /// <summary>
        /// FK to the Order Item table.
        /// </summary>
        Guid OrderItemId { get; set; }

        /// <summary>
        /// Represents the particular Coupon Coupon that was used for this ItemOrder.
        /// </summary>
        Guid CouponId { get; set; }

        /// <summary>
        /// FK to the ApplicationUser the coupon use is recorded against; together with CouponId
        /// this lets a second use of the same coupon by the same user be detected.
        /// </summary>
        int UserId { get; set; }

        /// <summary>
        /// Represents the total discount amount for this OrderItem for
        /// this particular CouponId.
        /// </summary>
        decimal DiscountAmount { get; set; }

        #endregion
    }
}
