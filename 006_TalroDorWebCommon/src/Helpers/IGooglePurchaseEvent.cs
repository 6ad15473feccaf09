/*
 * Get-only purchase data passed to IGoogleMeasurementService.SendPurchaseEventAsync: the order,
 * the Google client and session ids, and the line items.
 */
using System.Collections.Generic;


namespace TalroDor.Web.Common.Helpers {
    public interface IGooglePurchaseEvent {
        string OrderGuid { get; }
        decimal Total { get; }
        string GoogleClientId { get; }
        string GoogleSessionId { get; }
        string IpAddress { get; }
        string UserAgent { get; }

        IEnumerable<IGooglePurchaseItem> Items { get; }
    }

    /// <summary>
    /// One purchased line. IMetaPurchaseEvent uses this type for its items too.
    /// </summary>
    public interface IGooglePurchaseItem {
        string Id { get; }
        string Name { get; }
        decimal ItemPrice { get; }
        int Quantity { get; }
    }
}
