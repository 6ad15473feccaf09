/*
 * Event data that holds only the object that raised the event; it carries no other payload.
 */
using System;

namespace TalroDor.Common.EventArguments
{
    public class ArmoryDeviceUpdateLocalIdEventArgs : EventArgs
    {
        public ArmoryDeviceUpdateLocalIdEventArgs(object sender)
        {
            Sender = sender;
        }

        public object Sender { get; }
    }
}
