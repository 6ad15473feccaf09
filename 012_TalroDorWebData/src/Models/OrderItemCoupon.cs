/*
 * Records one coupon applied to an order item by a given user, together with the amount it
 * discounted, by linking OrderItem, Coupon and User. A new Guid Id is assigned on construction.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalroDor.Web.Data.Models
{
    public class OrderItemCoupon
    {
        public OrderItemCoupon()
        {
            Id = Guid.NewGuid();
        }

        [Key]
        public Guid Id { get; set; }

        [ForeignKey("OrderItem")]
        public Guid OrderItemId { get; set; }

        public virtual OrderItem OrderItem { get; set; }

        [ForeignKey("Coupon")]
        public Guid CouponId { get; set; }

        public virtual Coupon Coupon { get; set; }

        [ForeignKey("User")]
        public int UserId { get; set; }

        public virtual User User { get; set; }

        /// <summary>
        /// Amount this coupon took off the linked item.
        /// </summary>
        public decimal DiscountAmount { get; set; }
    }
}
