/*
 * Get-only purchase data passed to IMetaCapiService.SendPurchaseEventAsync. Its Items use the
 * Google item interface.
 */
using System.Collections.Generic;

namespace TalroDor.Web.Common.Helpers {
    public interface IMetaPurchaseEvent {
        string FacebookClickId { get; }
        string IpAddress { get; }
        string UserAgent { get; }
        decimal Total { get; }
        string OrderGuid { get; }

        IEnumerable<IGooglePurchaseItem> Items { get; }
    }
}
