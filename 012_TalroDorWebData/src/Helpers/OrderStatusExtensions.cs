/*
 * An order status counts as paid only for Paid, FPS or ADA; every other status returns false.
 */
using PelbeNo.Common.Enums;

namespace TalroDor.Web.Data.Helpers
{
    public static class OrderStatusExtensions
    {
        public static bool IsPaid(this OrderStatus orderStatus)
        {
            if (orderStatus == OrderStatus.Paid || orderStatus == OrderStatus.FPS || orderStatus == OrderStatus.ADA)
            {
                return true;
            }

            return false;
        }
    }
}
