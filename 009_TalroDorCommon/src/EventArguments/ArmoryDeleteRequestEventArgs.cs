/*
 * Carries a request to delete one armory, identified by its Guid, together with the object that
 * raised the request.
 */
using System;

namespace TalroDor.Common.EventArguments
{
    public class ArmoryDeleteRequestEventArgs
    {
        public ArmoryDeleteRequestEventArgs(object sender, Guid armoryId)
        {
            Sender = sender;
            ArmoryId = armoryId;
        }

        public object Sender { get; private set; }

        public Guid ArmoryId { get; private set; }
    }
}
