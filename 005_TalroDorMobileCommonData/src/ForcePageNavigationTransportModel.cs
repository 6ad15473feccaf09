/*
 * Tells phones to move to MoveToPage and names the connection that asked.
 */
using TalroDor.Mobile.Common.Data.Enum;

namespace TalroDor.Mobile.Common.Data
{
    public class ForcePageNavigationTransportModel
    {
        public string CallerConnectionId { get; set; }
        public MobileDevicePage MoveToPage { get; set; }
    }
}
