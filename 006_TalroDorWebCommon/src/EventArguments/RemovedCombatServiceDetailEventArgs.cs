/*
 * Event data identifying a detail removed from a service, by the service id and the detail id
 * only.
 */
using System;

namespace TalroDor.Web.Common.EventArguments
{
    public class RemovedCombatServiceDetailEventArgs : EventArgs
    {
        public RemovedCombatServiceDetailEventArgs(Guid serviceId, Guid detailId)
        {
            DetailId = detailId;
            ServiceId = serviceId;
        }

        public Guid ServiceId { get; private set; }

        public Guid DetailId { get; private set; }
    }
}
