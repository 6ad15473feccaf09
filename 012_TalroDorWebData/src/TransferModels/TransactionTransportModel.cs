/*
 * Summarises money figures for reporting, either for a whole order or for a single order item. It
 * gives subtotals, tax, session-only subtotal, coupon, manager-override and other discount totals,
 * and the consumption time. The order constructor also groups transaction amounts by type and
 * totals the items not yet consumed by an end date.
 */
using TalroDor.Web.Data.Models;
using TalroDor.Web.Data.TransferModels;
using System;
using System.Linq;
using PelbeNo.Common.Enums;
using TalroDor.Web.FrostyApi.Data.Common.Enums;

namespace TalroDor.Web.Data.TransferModels;

public class TransactionTransportModel
{
    public TransactionTransportModel()
    {
        
    }
    /// <summary>
    /// Navigation data must be loaded: transactions, items with inventory category, coupons and
    /// discount.
    /// </summary>
    public TransactionTransportModel(Order order, DateTime endDate)
    {
        // A lookup keeps every amount per type; two Charge transactions of 10 and 5 give [10, 5]
        // under Charge.
        SubTotalByTransactionType = order.Transactions.ToLookup(x => x.Type, x => x.Amount);
        Status = order.Status;
        Tax = order.Tax;
        SubTotal = order.SubTotal;
        SessionSubTotal = order.OrderItems.Sum(orderItem => orderItem.InventoryItem.InventoryCategory.Type == InventoryCategoryType.Session ? orderItem.SubTotal : decimal.Zero);
        LocalConsumedDateTime = order.DateTimeLocal;
        TotalCouponDiscountAmount = order.OrderItems.Sum(o => o.OrderItemCoupons.Sum(x => x.DiscountAmount));
        // When no item has a discount, both discount totals stay at zero.
        if (order.OrderItems.Any(x => x.Discount != null))
        {
            TotalManagerOverrideDiscountAmount = order.OrderItems.Where(x => x.Discount != null && x.Discount.Type == DiscountType.ManagerOverride).Sum(x => x.DiscountAmount);
            TotalDiscountAmount = order.OrderItems.Where(x => x.Discount != null && x.Discount.Type != DiscountType.ManagerOverride).Sum(x => x.DiscountAmount);
        }

        // Items with no consumption time, or consumed strictly after endDate, count as future. An
        // item consumed exactly at endDate is excluded.
        var futureOrderItems = order.OrderItems.Where(x => !x.ConsumedDateTimeLocal.HasValue || x.ConsumedDateTimeLocal.Value > endDate).ToList();
        FutureSubtotal = futureOrderItems.Sum(x => x.SubTotal);
        FutureTaxTotal = futureOrderItems.Sum(x => x.AllocatedTax);

    }

    /// <summary>
    /// Uses an empty lookup so that indexing by any type returns an empty sequence. The future
    /// totals stay zero for a single item.
    /// </summary>
    public TransactionTransportModel(OrderItem orderItem)
    {
        SubTotalByTransactionType = new System.Collections.Generic.Dictionary<TransactionType, decimal>().ToLookup(x => x.Key, x => x.Value);
        Status = orderItem.Order.Status;
        Tax = orderItem.AllocatedTax;
        SubTotal = orderItem.SubTotal;
        SessionSubTotal = orderItem.InventoryItem.InventoryCategory.Type == InventoryCategoryType.Session ? orderItem.SubTotal : decimal.Zero;
        LocalConsumedDateTime = orderItem.ConsumedDateTimeLocal;
        TotalCouponDiscountAmount = orderItem.OrderItemCoupons.Sum(x => x.DiscountAmount);
        if (orderItem.Discount != null)
        {
            TotalManagerOverrideDiscountAmount = orderItem.Discount.Type == DiscountType.ManagerOverride ? orderItem.DiscountAmount : decimal.Zero;
            TotalDiscountAmount = orderItem.Discount.Type != DiscountType.ManagerOverride ? orderItem.DiscountAmount : decimal.Zero;
        }
    }

    public ILookup<TransactionType, decimal> SubTotalByTransactionType { get; set; }

    public OrderStatus Status { get; set; }

    public decimal SubTotal { get; set; }

    public decimal SessionSubTotal { get; set; }

    public decimal Tax { get; set; }

    public decimal TotalCouponDiscountAmount { get; set; }

    public decimal TotalManagerOverrideDiscountAmount { get; set; }

    public decimal TotalDiscountAmount { get; set; }

    /// <summary>
    /// Total of all three discount kinds; coupon 2 + override 3 + other 1 = 6.
    /// </summary>
    public decimal SumOfAllDiscounts => TotalCouponDiscountAmount + TotalManagerOverrideDiscountAmount + TotalDiscountAmount;

    public DateTime? LocalConsumedDateTime { get; set; }

    public decimal FutureSubtotal { get; set; }

    public decimal FutureTaxTotal { get; set; }
}
