/*
 * Event data that pairs a TargetViewModel with the object that raised the event. Both are set once
 * in the constructor and have private setters.
 */
using System;
using TalroDor.Windows.ViewModels;

namespace TalroDor.Windows.ViewModels.EventArguments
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
