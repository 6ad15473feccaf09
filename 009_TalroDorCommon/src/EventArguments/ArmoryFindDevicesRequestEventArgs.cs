/*
 * Event data that records only the sender, which can be set only by the constructor.
 */
using System;

namespace TalroDor.Common.EventArguments
{
    public class ArmoryFindDevicesRequestEventArgs : EventArgs
    {
        public ArmoryFindDevicesRequestEventArgs(object sender)
        {
            Sender = sender;
        }

        public object Sender { get; private set; }
    }
}
