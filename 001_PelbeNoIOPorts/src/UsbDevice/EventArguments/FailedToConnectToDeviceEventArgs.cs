/*
 * Holds whatever object was passed to its constructor and exposes it read-only as Sender.
 */
using System;

namespace PelbeNo.IO.Ports.UsbDevice.EventArguments
{
    public class FailedToConnectToDeviceEventArgs : EventArgs
    {
        public FailedToConnectToDeviceEventArgs(object sender)
        {
            Sender = sender;
        }

        public object Sender { get; private set; }
    }
}
