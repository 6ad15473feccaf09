/*
 * Event data pairing a sender with a TargetViewModel; the constructor assigns both and their
 * private setters leave outside code read access only.
 */
using System;

namespace TalroDor.Desktop.ViewModels.EventArguments
{
    public class WiredTargetDeviceCreatedEventArgs : EventArgs
    {
        public WiredTargetDeviceCreatedEventArgs(object sender, TargetViewModel targetViewModel)
        {
            Sender = sender;
            TargetViewModel = targetViewModel;
        }

        public object Sender { get; private set; }

        public TargetViewModel TargetViewModel { get; private set; }
    }
}
